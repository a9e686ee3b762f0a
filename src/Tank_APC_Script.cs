/*
 * Damage model for a vehicle that does not fire. Hits are matched by the other object's name: a
 * homing missile or a bomb destroys it at once, while rockets and bullets add to one counter.
 * Dismantle starts the destroy animation and tags the vehicle "Finish", after which all further
 * hits are ignored. It also tells the player's Helicopter_Weapon_Script to update its targets and
 * removes the vehicle after 5 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Tank_APC_Script : MonoBehaviour
{	
	private Animator animator;
	private Helicopter_Weapon_Script HelicopterWeaponScript;
	private bool FireFromRightLauncher = true;
	public GameObject explosion_Prefab; // Attach Explosion prefab	
	public int CollisionsCount = 0;
	
	// Use this for initialization
	void Start () {
	

		animator = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
		HelicopterWeaponScript =  (Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
		
		if(!gameObject.tag.Equals("Finish"))
		{
			// Names include the "(Clone)" suffix that Unity gives instantiated objects, so
			// renaming a projectile prefab stops its hits from counting.
			string coll = collision.gameObject.name;
			if(coll.Equals("HomingMissilePrefab(Clone)"))
			{
					Dismantle();
			}
			else if(coll.Equals("RocketProjectile(Clone)"))
			{
				CollisionsCount++;
				// Rockets and bullets share CollisionsCount, so 4 bullets followed by 2 rockets
				// reach 6 and trigger the rocket threshold.
				if(CollisionsCount >= 6)
					Dismantle();
			}
			else if(coll.Equals("Bullet(Clone)"))
			{
				CollisionsCount++;
				if(CollisionsCount >= 14)
				{
				//Instantiate explosion prefab
				Instantiate (explosion_Prefab, collision.collider.transform.position, transform.rotation);						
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
		// The "Finish" tag is the destroyed flag checked at the top of OnCollisionEnter.
		gameObject.tag = "Finish";
		HelicopterWeaponScript.UpdateTargetObjects();
		Invoke("DestroyObject",5);
	}
	
	public virtual void DestroyObject() {	
		Destroy(gameObject);
	}
}
