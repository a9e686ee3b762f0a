/*
 * Single-tube tank that fires one missile at a time toward the player. While it is not tagged
 * "Finish", it fires every 5 seconds if the player is within 250 units. Each missile is aimed from
 * the tank's own rotation turned 180 degrees. Damage follows the same name-matched rules as the
 * other vehicles, and Dismantle retires the tank after 5 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Tank_N1_Script : MonoBehaviour
{
	private Transform mTransform;
	private Animator animator;
	public int IdleStateHash = Animator.StringToHash("VehicleTankIdleAnim");
	public int DestroyStateHash = Animator.StringToHash("Base Layer.VehicleTankAnim");
	public GameObject MissilePrefab;
	public GameObject Turret;
	/// <summary>
	/// The timer starts above the 5 s delay, so the first frame with the player in range fires at
	/// once.
	/// </summary>
	private float weapon_Fire_Timer = 10.01f; // Duration between successive weapon firing
	private float weapon_Fire_Delay = 5f; // Delay between successive weapon firing
	private Transform PlayerHelicopter;
	public Helicopter_Weapon_Script HelicopterWeaponScript;
	public GameObject explosion_Prefab; // Attach Explosion prefab	
	public int CollisionsCount = 0;
	public Quaternion targetRotation;
	private int Range = 250;
	public Transform MissileTube;
		
		// Use this for initialization
	public virtual void Awake() {
		mTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		
		animator = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
		PlayerHelicopter = GameObject.FindGameObjectWithTag ("Player").transform;
		HelicopterWeaponScript =  (Helicopter_Weapon_Script)PlayerHelicopter.GetComponent("Helicopter_Weapon_Script");
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 diff = mTransform.position - PlayerHelicopter.position;
		weapon_Fire_Timer += Time.deltaTime; // Increment delay
		if(weapon_Fire_Timer >= weapon_Fire_Delay)
		{
			// Once the tank is tagged "Finish", the timer is never reset and no missile fires
			// again.
			if(!gameObject.tag.Equals("Finish"))
			{
			weapon_Fire_Timer = 0; // Reset Fire delay
			if(diff.sqrMagnitude <= Range*Range)
			{
				FireMissile();
			}
			}
		}
		targetRotation = Quaternion.LookRotation(mTransform.position - PlayerHelicopter.position);
		float finalRotation = targetRotation.eulerAngles.y;
		Quaternion temp = mTransform.rotation;
		temp.eulerAngles = new Vector3(temp.eulerAngles.x, finalRotation, temp.eulerAngles.z);
		mTransform.rotation = temp;

	}
	
	public virtual void FireMissile () {
		
		print("FireMissie");
		// The shot is aimed from the current transform rather than targetRotation. Update fires
		// before it rewrites the rotation, so the shot uses the previous frame's rotation.
		Quaternion rotation = mTransform.rotation * Quaternion.Euler(0f, 180f, 0f);
        Instantiate (MissilePrefab, MissileTube.position, rotation);
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
		
		if(!gameObject.tag.Equals("Finish"))
		{
		string coll = collision.gameObject.name;
		if(coll.Equals("HomingMissilePrefab(Clone)"))
		{
				Dismantle();
		}
		else if(coll.Equals("RocketProjectile(Clone)"))
		{
			CollisionsCount++;
			if(CollisionsCount >= 6)
				Dismantle();
		}
		else if(coll.Equals("Bullet(Clone)"))
		{
			CollisionsCount++;
			// Bullets and rockets add to the same counter, so mixed hits reach this threshold of
			// 14 sooner.
			if(CollisionsCount >= 14)
			{
			//Instantiate explosion prefab
			Instantiate (explosion_Prefab, collision.collider.transform.position, mTransform.rotation);						
				Dismantle();
			}
		}
		else if(coll.Equals("Bomb(Clone)"))
		{
				Dismantle();
		}
		}
	}
	public virtual void Dismantle()
	{
		animator.SetBool("Destroy", true);
		gameObject.tag = "Finish";
		HelicopterWeaponScript.UpdateTargetObjects();
		Invoke("DestroyObject", 5);	
	}
	
	public virtual void DestroyObject() {	
		Destroy(gameObject);
	}
}
