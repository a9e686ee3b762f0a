/*
 * Flies a jet to the JetStartingPos marker, then level over the helicopter's crosshair target,
 * then to JetEndPos, where it destroys itself. Start fixes the target once. Update steers and
 * moves the jet, and drops up to ten bombs once it is within 10 units of the target.
 */
using UnityEngine;

[System.Serializable]
public class JetBombingScript : MonoBehaviour {
    private Transform mTransform;
    private Transform StartingPos ;
    private Transform EndPos ;
    private Vector3 TargetPos;
    private Vector3 Destination;
    private Helicopter_Weapon_Script HelicopterWeaponScript;

    private float Bombing_Timer ;
    private float Bombing_Timer_Delay ;
    private int Bomb_Count;
    private bool StartFire ;

    public GameObject Bomb_prefab;

	public void Awake() { mTransform = transform; }

	// Use this for initialization
	public void Start () {
		Bombing_Timer_Delay = 0.001f;
		
		HelicopterWeaponScript = (Helicopter_Weapon_Script) GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
		TargetPos = HelicopterWeaponScript.CrossHairTargetPos;
		// The target keeps the jet's current height, so the jet reaches it without climbing or
		// diving.
		TargetPos = new Vector3(TargetPos.x,mTransform.position.y,TargetPos.z);

		StartingPos = GameObject.Find("JetStartingPos").transform;
		EndPos = GameObject.Find("JetEndPos").transform;

		Destination = StartingPos.position;

		Invoke ("PlaySound", 4);
	}

	// Update is called once per frame
	public void Update () {
		// Within 2 units of the start marker the jet heads for the target. Within 2 units of the
		// target it heads for the end marker. Within 1 unit of the end it is destroyed.
		if (Vector3.Distance(mTransform.position, StartingPos.position) < 2)
			Destination = TargetPos;
		else if (Vector3.Distance(mTransform.position, TargetPos) < 2)
			Destination = EndPos.position;
		else if (Vector3.Distance(mTransform.position, EndPos.position) < 1)
			DestroyGameObject();

		Quaternion targetRotation = Quaternion.LookRotation (Destination - mTransform.position, Vector3.up);		
		mTransform.rotation = Quaternion.Slerp(mTransform.rotation, targetRotation, Time.deltaTime * 1.5f);

		mTransform.position = Vector3.MoveTowards(mTransform.position, Destination, Time.deltaTime * 150.5f);
		
		if (Vector3.Distance(mTransform.position, TargetPos) < 10)
			StartFire = true;

		Bombing_Timer += Time.deltaTime;
		
		// A 0.001 s delay passes on nearly every frame, so the ten bombs fall over about ten
		// frames.
		if (Bombing_Timer >= Bombing_Timer_Delay ) {
			Bombing_Timer = 0;
			if (StartFire == true && Bomb_Count < 10) {
				// Bombs alternate along world right and left, and even-numbered ones start 2 units
				// lower. Bomb 4 starts at (3.96, -2, 3.6) from the jet and bomb 3 at (-2.97, 0,
				// 2.7).
				if (Bomb_Count % 2 == 0)
					Instantiate(Bomb_prefab, mTransform.position +(Vector3.up * -2) + (Vector3.right * Bomb_Count * 0.99f) +(Vector3.forward * Bomb_Count * 0.90f), transform.rotation); 
				else
					Instantiate(Bomb_prefab, mTransform.position + (Vector3.up * 0) +(Vector3.right * Bomb_Count * -0.99f) +(Vector3.forward * Bomb_Count * 0.90f), transform.rotation);
				
				Bomb_Count++;
			}
		}
	}

	public void PlaySound() {GetComponent<AudioSource>().Play();}
	public void DestroyGameObject() {Destroy(gameObject);}
}
