/*
 * Missile-launcher vehicle that fires pairs of missiles at the player and takes damage like the
 * other vehicles. Every 10 seconds, if the player is within 250 units, it fires one missile at
 * once and a second one 0.3 seconds later, alternating between the right and left launchers. Each
 * frame it also recomputes targetRotation, which FireMissile uses for aiming. Dismantle tags the
 * vehicle "Finish", which blocks both further firing and further damage, and removes it after 5
 * seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Tank_ML_Script : MonoBehaviour
{
	private Transform mTransform;
	private Animator animator;
	public GameObject MissilePrefab;
	public Transform RightLauncher;
	public Transform LeftLauncher;
	private float weapon_Fire_Timer = 0.0f; // Duration between successive weapon firing
	private float weapon_Fire_Delay = 10.0f; // Delay between successive weapon firing
	private Transform PlayerHelicopter;
	private Helicopter_Weapon_Script HelicopterWeaponScript;
	private bool FireFromRightLauncher = true;
	public GameObject explosion_Prefab; // Attach Explosion prefab	
	public int CollisionsCount = 0;
	public Quaternion targetRotation;
	private int Range = 250;
		
		// Use this for initialization
	public virtual void Awake() {
		mTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		
		FireFromRightLauncher = true;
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
			// The timer resets whether or not the player is in range, so the next range check
			// comes a full 10 seconds later.
			weapon_Fire_Timer = 0; // Reset Fire delay
			if(diff.sqrMagnitude <= Range*Range)
			{
				FireMissile();
			// Invoke schedules the second shot without blocking. Because FireFromRightLauncher
			// toggles on each shot, the pair leaves from both launchers.
			Invoke("FireMissile",0.3f);
			}
		}
		// This rotation points from the player toward the tank, that is, away from the player.
		// FireMissile turns it 180 degrees to aim back at the player.
		targetRotation = Quaternion.LookRotation(mTransform.position - PlayerHelicopter.position);
		float finalRotation = targetRotation.eulerAngles.y;
		Quaternion temp = mTransform.rotation;
		temp.eulerAngles = new Vector3(temp.eulerAngles.x, finalRotation, temp.eulerAngles.z);
		mTransform.rotation = temp;

	}
	
	public virtual void FireMissile () {
		
		// The turned rotation makes the missile leave facing the player. The delayed shot uses
		// whatever targetRotation the latest Update left.
		Quaternion rotation = targetRotation * Quaternion.Euler(0f, 180f, 0f);
		// The check sits inside FireMissile, so it also stops a second shot already queued by
		// Invoke when the tank is dismantled in between.
		if(!gameObject.tag.Equals("Finish"))
		{
		if(FireFromRightLauncher)
		{
	        Instantiate (MissilePrefab, RightLauncher.position, rotation);
			FireFromRightLauncher = false;
		}
		else
		{
			Instantiate (MissilePrefab, LeftLauncher.position, rotation);
			FireFromRightLauncher = true;
		}
		}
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
			// This vehicle takes 20 bullet hits, against 14 for the other vehicles. Only a kill by
			// bullet spawns the explosion here, placed at the projectile's collider.
			if(CollisionsCount >= 20)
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
