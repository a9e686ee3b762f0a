/*
 * Drives one infantry soldier through IDLE, RUN, FIRE and DEAD. Each soldier takes a serial number
 * from the shared AppLevelData.EnemyCount counter. That number staggers both its start delay and
 * its spot near Destination, which spreads the soldiers out. Each frame, Update first faces the
 * player while firing, then checks state changes, then runs the action for the current state.
 * Setting Destroyed moves the soldier to DEAD, which plays the death once and removes the object 5
 * seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class SoldiersScript : MonoBehaviour
{
	private Transform mTransform;
	public Transform Destination;
	public bool Destroyed = false;
	public GameObject ExplosionPrefab;
	public bool DeadCalled = false;
	private float Range = 2;
	private float Delay;
	private float DelayTimer;
	private int EnemyNo;
	private Vector2 CurrentPos;
	private Vector2 DestPos;
	private Vector2 ChgPos;
	private Transform PlayerHelicopter;
	public EnemyStates enemyState;
		
		// Use this for initialization
	public virtual void Awake() {
		mTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		
		DelayTimer = 0;
		enemyState = EnemyStates.IDLE;
		// This is a pre-increment, so the first soldier gets 1, the next 2, and so on, and no
		// soldier has a Range of 0. For example, EnemyNo 3 gives Range 6 and Delay 0.75 s.
		EnemyNo = ++AppLevelData.EnemyCount;
		Range = EnemyNo*2;
		Delay = EnemyNo*0.25f;
		PlayerHelicopter = GameObject.FindGameObjectWithTag("Player").transform;
		// Even numbers offset by +x and −z; odd numbers offset by −x and +z. For example, EnemyNo
		// 3 with Destination at x 10, z 20 heads for x 4, z 26.
		if(EnemyNo%2 == 0)
			DestPos = new Vector2(Destination.position.x + Range,Destination.position.z - Range);
		else
			DestPos = new Vector2(Destination.position.x - Range,Destination.position.z + Range);
			
	}
	
	// Update is called once per frame
	void Update () {
		
		if(enemyState == EnemyStates.FIRE){
			//Turn to player
			float finalRotation = Quaternion.LookRotation(mTransform.position - PlayerHelicopter.position).eulerAngles.y+180;
			Quaternion temp = mTransform.rotation;
			Vector3 angles = temp.eulerAngles;
			angles.y = finalRotation;
			temp.eulerAngles = angles;
			mTransform.rotation = temp;
		}
		
		// Because of the else, Destroyed is not checked on the frame the soldier leaves IDLE, and
		// a soldier arriving in RUN switches to FIRE on that frame rather than DEAD.
		if(DelayTimer >= Delay && enemyState == EnemyStates.IDLE){
			enemyState = EnemyStates.RUN;
			DelayTimer = 0;
		}
		else{
			// Arrival is a square of half-width Range around DestPos in x and z; DestPos.y holds
			// the z coordinate.
			if(enemyState == EnemyStates.RUN
				&& mTransform.position.x <= DestPos.x + Range
				&& mTransform.position.x >= DestPos.x - Range
				&& mTransform.position.z <= DestPos.y + Range
				&& mTransform.position.z >= DestPos.y - Range)
				enemyState = EnemyStates.FIRE;
			else if(Destroyed)
				enemyState = EnemyStates.DEAD;
		}
		DelayTimer += Time.deltaTime;
		switch(enemyState){
		case EnemyStates.IDLE:
			break;
		case EnemyStates.RUN:
			Move();
			break;
		case EnemyStates.FIRE:
			Fire();
			break;
		case EnemyStates.DEAD:
			Dead();
			break;
		}

	}
	
	public virtual void Move() {
		
		CurrentPos = new Vector2(mTransform.position.x,mTransform.position.z);
		// Lerp with t = deltaTime * 0.15 covers that fraction of the remaining gap, so the soldier
		// slows as it nears the target. At 60 fps each frame closes 0.25% of the gap.
		ChgPos = Vector2.Lerp(CurrentPos,DestPos,Time.deltaTime*0.15f);
	    mTransform.position = new Vector3(ChgPos.x,mTransform.position.y,ChgPos.y);
	}
	
	public virtual void Fire() {
		
		if(gameObject.name.Equals("Marine_Troop_rifle"))
        	mTransform.GetComponent<Animation> ().Play("Fire_standing");
		else
			mTransform.GetComponent<Animation> ().Play("Rocket_Fire_Position");
	}
	
	public virtual void Dead() {
		// Dead runs every frame in DEAD, so this flag keeps the explosion and the death animation
		// to a single play.
		if(DeadCalled == false){
		DeadCalled = true;
		Instantiate(ExplosionPrefab, mTransform.position, mTransform.rotation);
		if(gameObject.name.Equals("Marine_Troop_rifle"))
		GetComponent<Animation>().CrossFade("Die_knocked_backward");
		else
		GetComponent<Animation>().CrossFade("MRG_Daying_on_back");
		Invoke ("DestroyObject", 5);
		}
	}
	
	public virtual void DestroyObject() {	
		Destroy(gameObject);
	}
}
