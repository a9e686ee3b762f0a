/*
 * Runs the player helicopter's weapons, target tracking, damage and HUD. Update reads the F, B and
 * V keys or the static AI flags and calls the fire methods, each limited by its own timer. It also
 * starts the UpdateCrosshair coroutine, which keeps the live target list, picks the target nearest
 * the on-screen crosshair and publishes it in the static target for guided missiles.
 * OnCollisionEnter lowers HealthValue, and OnGUI draws health dots, a target counter and the
 * crosshair. Start must run first, because it loads the textures, the camera and TargetObjects
 * that Update and OnGUI use.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class Helicopter_Weapon_Script : MonoBehaviour
{

	Transform mTransform;


	public GameObject gun_Emitter_Object_Right;
	public GameObject gun_Emitter_Object_Left;
	public GameObject GunRaycast;
	public GameObject bullet_Impact_Prefab;
	/// <summary>
	/// Start overwrites this with 0.1 s, so an inspector value is ignored.
	/// </summary>
	public float weapon_Fire_Delay;
	float weapon_Fire_Timer;
	/// <summary>
	/// Start sets this to 0.3 s, so held B fires at most about three rocket volleys a second.
	/// </summary>
	public float Bomb_Fire_Delay=0.1f;
	public float Bomb_Fire_Timer;

	//Missile
	public GameObject RightMissileTube;
	public GameObject LeftMissileTube;

	public Transform RightWeapon;
	public Transform LeftWeapon;

	public bool isRightMissileTube=true;
	public GameObject MissilePrefab;
	public GameObject RocketPrefab;

	public GameObject BulletPrefab;

	public GameObject Missile;
	public int LifeTimeBullet=6;


	public GameObject AlliedJetFighter_Prefab;
	public Transform JetFighter_Position;

	float w;
	float h;
	Texture2D CrossHairTex;
	/// <summary>
	/// This world point lies 1000 units from the camera, through the crosshair. Update recomputes
	/// it each frame, and RocketProjectile reads it as its aim point.
	/// </summary>
	public Vector3 CrossHairTargetPos;
	Vector3 CrossHairPos;

	Texture2D MissileCrossHairTex;
	Vector3 MissileCrossHairPos;

	[System.NonSerialized]
	public static Transform target;
	float targetDistance;
	float minTargetDistance = 4000;
	Camera mCamera;

	/// <summary>
	/// Start fills this list once. Pruning drops destroyed or Finish-tagged objects, and
	/// UpdateCrosshair reorders it in place.
	/// </summary>
	public Array TargetObjects;

	float CrossHairTimer;
	float CrossHairTimerDelay=0.01f;

	bool TargetVisible = false;

	public int No_of_Targets;
	public int DropBombsCount=1;
	public int GuidedMissileCount=2;

	public Transform targetTransform;
	public Transform raycastTransform;

	//Health Bar Textures
	Texture2D HealthBarTex;
	Texture2D HealthBarDotTex;
	public float HealthValue=100;


	public GUIStyle TextGUISTyle;

	//AI Setting
	[System.NonSerialized]
	public static bool fireBullets=false;
	[System.NonSerialized]
	public static bool fireRockets=false;
	int HelicopterRank;

	//targets
	public Texture2D T1;
	public Texture2D T2;
	public Texture2D T3;
	public Texture2D T4;

	public virtual void Awake ()
	{
		mTransform = transform;		

	}

	// Use this for initialization
	public virtual void  Start ()
	{

		weapon_Fire_Delay = 0.1f;
		Bomb_Fire_Delay = 0.3f;
		HelicopterRank = System.Convert.ToInt32(AppLevelData.HelicoptersRank[AppLevelData.PlayerHelicopter]);

		w = Screen.width;
		h = Screen.height;
		CrossHairTex = (Texture2D)(Resources.Load("TargetPoint"));

		MissileCrossHairTex =(Texture2D)(Resources.Load("TargetLockedPoint1ert"));

		HealthBarTex=(Texture2D)(Resources.Load("GamePlay/HealthBar"));
		HealthBarDotTex=(Texture2D)(Resources.Load("GamePlay/HealthDot"));

		mCamera = GameObject.Find("main_Camera").GetComponent<Camera>();
		GetTargetObjects();
	

	
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		// The emitters are switched off every frame, and FireBullets switches them on only on
		// frames that fire, so muzzle particles show only while shooting.
		gun_Emitter_Object_Right.GetComponent<ParticleEmitter>().emit = false;
		gun_Emitter_Object_Left.GetComponent<ParticleEmitter>().emit = false;
		weapon_Fire_Timer += Time.deltaTime;

		//Fire Missile==============
		if (Input.GetKeyDown(KeyCode.F)) {
			FireMissile();			
		}

		//Fire Rockets
		Bomb_Fire_Timer += Time.deltaTime;
		if ((Input.GetKey(KeyCode.B))||fireRockets) {
			FireRockets();			
		}

		//Fire Bullets
		if ((Input.GetKey (KeyCode.V))||fireBullets) {
			FireBullets ();
		}

		//Crosshair update on target after Time Delay
		if (CrossHairTimer >= CrossHairTimerDelay) {
			CrossHairTimer = 0;
			StartCoroutine("UpdateCrosshair");
		}
		CrossHairTimer += Time.deltaTime;
		// A screen y of 0.7h from the bottom is a GUI y of 0.3h from the top, the same point where
		// OnGUI draws the crosshair and UpdateCrosshair measures from.
		CrossHairTargetPos =mCamera.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,(h*0.2f)+Screen.height*0.5f,1000));

	}

	public virtual void GetTargetObjects ()
	{
		TargetObjects= new Array ();
		foreach (GameObject target in GameObject.FindGameObjectsWithTag("target")) {
			TargetObjects.push (target);					
		}
		No_of_Targets = TargetObjects.length;
	}

	public virtual void UpdateTargetObjects ()
	{
		// Decrementing i after RemoveAt re-checks the element that slid into the freed slot, so
		// adjacent dead entries are both removed.
		for (int i = 0; i < TargetObjects.length; i++) {
			if ((TargetObjects [i] as GameObject)==null||(TargetObjects [i] as GameObject).CompareTag ("Finish")) {
				TargetObjects.RemoveAt (i);
				i--;
			}
		}
	}

	public virtual IEnumerator UpdateCrosshair ()
	{

		Vector2 Pos = new Vector2(w*0.5f,(h*0.5f)-(h*0.2f));//Center
		int selectedIndex=0;
		// This is one bubble pass: when element i is closer to the crosshair than i+1, the two
		// swap, so the closest ends at the last index. With distances 50, 10, 30, step i=0 keeps
		// the order, i=1 gives 50, 30, 10, and selectedIndex ends at 2.
		for(int i=0;i<TargetObjects.length-1;i++){
			GameObject target1= TargetObjects[i] as GameObject;
			GameObject target2= TargetObjects[i+1] as GameObject;
			// The list is pruned and this pass ends, so target1 and target2 are not used; the next
			// pass picks from the live targets.
			if (target1 == null ||target2==null) {
				UpdateTargetObjects ();
				yield break;
			}
				Vector3 tmpPos1=mCamera.WorldToScreenPoint(target1.transform.position);
				Vector2 Pos1 = new Vector2 (tmpPos1.x, (h - tmpPos1.y));
				float CDis1 = Vector2.Distance (Pos, Pos1);

				Vector3 tmpPos2=mCamera.WorldToScreenPoint(target2.transform.position);
				Vector2 Pos2 = new Vector2 (tmpPos2.x, (h - tmpPos2.y));
				float CDis2 = Vector2.Distance (Pos, Pos2);

				if (CDis1 < CDis2) {
					targetDistance = CDis1;

					selectedIndex=i+1;
					TargetObjects [i+1] = target1;
					TargetObjects [i] = target2;

				} else {
				selectedIndex=i+1;
				}
		}
		//Crosshair target point on selected target
		// A lone target left destroyed leaves the list here, as the loop above did not run.
		if(TargetObjects.length>0 && (TargetObjects[selectedIndex] as GameObject)==null)
			UpdateTargetObjects ();
		if(TargetObjects.length>0){
			target = (TargetObjects[selectedIndex] as GameObject).transform;
			MissileCrossHairPos =mCamera.WorldToScreenPoint(target.position);
		var hit = new RaycastHit ();
		// A Terrain hit on the camera-to-target line marks the target hidden; any other hit, or
		// none, counts as visible.
		if (Physics.Linecast(mCamera.transform.position, target.position, out hit)) {
			if (hit.collider.tag.Equals ("Terrain")) {
				TargetVisible = false;
			} else {
				TargetVisible = true;
			}
		} else {
			TargetVisible = true;
		}
		} else
			TargetVisible = false;
		yield return null;
	}

	/// <summary>
	/// The tube flag flips after every shot, so missiles alternate right and left. Nothing fires
	/// once GuidedMissileCount reaches 0, so the default allows two.
	/// </summary>
	public virtual void  FireMissile ()
	{
		if(GuidedMissileCount>0){
		if (isRightMissileTube) {
			GuidedMissileCount--;
			RightMissileTube.GetComponent<AudioSource>().Play();
			isRightMissileTube = false;
			Missile=(GameObject)Instantiate (MissilePrefab, RightMissileTube.transform.position, mTransform.rotation);
		} else {
				GuidedMissileCount--;
			LeftMissileTube.GetComponent<AudioSource>().Play();
			isRightMissileTube = true;
			Missile=(GameObject)Instantiate (MissilePrefab, LeftMissileTube.transform.position, mTransform.rotation);
		}
		}

	}




	/// <summary>
	/// Each volley spawns a bullet at each gun emitter and a rocket at each weapon point, all using
	/// raycastTransform's rotation. At most one volley fires per frame.
	/// </summary>
	public virtual void  FireBullets ()
	{
		
		if (weapon_Fire_Timer >= weapon_Fire_Delay) {
			weapon_Fire_Timer = 0;
			gun_Emitter_Object_Right.GetComponent<AudioSource>().Play();
			gun_Emitter_Object_Right.GetComponent<ParticleEmitter>().emit = true;
			gun_Emitter_Object_Left.GetComponent<ParticleEmitter>().emit = true;
			Quaternion BulletRotation =raycastTransform.rotation;

		Instantiate(BulletPrefab, gun_Emitter_Object_Right.transform.position, BulletRotation);
		Instantiate(BulletPrefab, gun_Emitter_Object_Left.transform.position,BulletRotation);
			Instantiate(RocketPrefab, RightWeapon.position,BulletRotation);
			Instantiate(RocketPrefab, LeftWeapon.position,BulletRotation);

		}
	}
	public virtual void  FireRockets ()
	{
		if (Bomb_Fire_Timer >= Bomb_Fire_Delay) {
			Bomb_Fire_Timer = 0;
			Quaternion BulletRotation = mTransform.rotation*Quaternion.Euler(0,90,0);

		RightWeapon.GetComponent<AudioSource>().Play();
		LeftWeapon.GetComponent<AudioSource>().Play();


			Instantiate(RocketPrefab, RightWeapon.position,BulletRotation);
			Instantiate(RocketPrefab, LeftWeapon.position,BulletRotation);
			
		}
	}

	/// <summary>
	/// Each call spawns one jet while DropBombsCount lasts; the default 1 allows a single one.
	/// </summary>
	public virtual void AlliedAttack (){
		if (DropBombsCount > 0) {
			DropBombsCount--;
			Instantiate (AlliedJetFighter_Prefab, JetFighter_Position.position, Quaternion.identity);
		}
	}

	//Collision
	public virtual void OnCollisionEnter(Collision collision)
	{
		//Health
		if (collision.gameObject.name.Equals ("MissilePrefab(Clone)")) {
			HealthValue -= (10);		
		} else if(collision.gameObject.name.Equals ("GuideMissilePrefab(Clone)")){
			HealthValue -= (5);
		}else if(collision.gameObject.name.Equals ("RocketPrefab(Clone)")){
			HealthValue -= (5);
		}else if(collision.gameObject.name.Equals ("Rifle_Bullet(Clone)")){
			HealthValue -= (3);
		}



	}


	public virtual void OnGUI(){
		Rect healthBar=new Rect (w*0.75f,h*0.02f,w*0.18f,w*0.011f);
		GUI.BeginGroup (healthBar);
			  float W=healthBar.width;
			 float H=healthBar.height;
			GUI.DrawTexture (new Rect (0, 0, W*0.96f, H), HealthBarTex);
			TextGUISTyle.normal.textColor=Color.red;
			  // Ten dots are drawn, one per 10 points above 0. HealthValue 45 draws the dots for
			  // >0 through >40, five in all, each 0.09 of the bar width apart.
			  if (HealthValue > 0) {
				     GUI.DrawTexture (new Rect (W*0.03f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			      }
			  if (HealthValue > 10) {
				     GUI.DrawTexture (new Rect (W*0.12f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			      }
			  if (HealthValue > 20) {
				     GUI.DrawTexture (new Rect (W*0.21f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			      }
			  if (HealthValue > 30) {
				     GUI.DrawTexture (new Rect (W*0.30f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			     }
			  if (HealthValue > 40) {
				     GUI.DrawTexture (new Rect (W*0.39f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			     }
			  if (HealthValue > 50) {
				     GUI.DrawTexture (new Rect (W*0.48f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			     }
			  if (HealthValue > 60) {
				     GUI.DrawTexture (new Rect (W*0.57f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			     }
			  if (HealthValue > 70) {
				     GUI.DrawTexture (new Rect (W*0.66f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			     }
			  if (HealthValue > 80) {
				     GUI.DrawTexture (new Rect (W*0.75f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			     }
			  if (HealthValue > 90) {
				     GUI.DrawTexture (new Rect (W*0.84f, H*0.17f,W*0.09f, W*0.04f), HealthBarDotTex);
			     }



		GUI.EndGroup ();
		TextGUISTyle.fontSize=AppLevelData.GetFontSize(27);
		TextGUISTyle.normal.textColor=Color.red;
		// Destroyed equals the starting count minus the list length. With 8 targets at start and 5
		// left, the label shows Targets (3-8).
		GUI.Label (new Rect (w*0.7f, h*0.048f,w*0.18f, w*0.02f),"Targets ("+(No_of_Targets-TargetObjects.length)+"-"+No_of_Targets+")",TextGUISTyle);
		GUI.DrawTexture (new Rect (Screen.width*0.5f-Screen.width*0.05f*0.5f, -h*0.2f+Screen.height*0.5f-Screen.width*0.05f*0.5f, Screen.width*0.05f, Screen.width*0.05f), CrossHairTex);



	}




}
