/*
 * Fires a soldier's weapon at the player. It reads the state from the SoldiersScript on the same
 * object and shoots only while that state is FIRE, the fire timer has passed the delay and the
 * player is within 180 units. A soldier named "Marine_Troop_RocketGun" launches the rocket prefab;
 * every other soldier fires a bullet aimed at the player.
 */
using System;
using UnityEngine;

[Serializable]
public class SoldierWeapon : MonoBehaviour
{
	private Transform mTransform;
	private SoldiersScript soldierScript;
	private string SoldierType;
	public float weapon_Fire_Delay = 10.0f; // Delay between successive weapon firing
	private float weapon_Fire_Timer = 0.0f; // Duration between successive weapon firing
	public GameObject RocketPrefab;
	public GameObject BulletPrefab;
	public GameObject RocketLauncher;
	private Transform PlayerTransform;
	private int Range = 180;
			
		// Use this for initialization
	public virtual void Awake() {
		mTransform = transform;
	}
	
	void Start () {
		
		soldierScript = (SoldiersScript)gameObject.GetComponent("SoldiersScript");
		SoldierType = gameObject.name;
		PlayerTransform = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
		// Update is called once per frame
	void Update () {
		
		Vector3 diff = mTransform.position - PlayerTransform.position;
		// The delay is redrawn every frame as a whole number from 5 to 10, because the int
		// overload of Random.Range excludes 11. The shot therefore fires on the first frame where
		// the timer reaches whatever value that frame drew.
		weapon_Fire_Delay = UnityEngine.Random.Range(5,11);
		if(soldierScript.enemyState == EnemyStates.FIRE)
		{
			if(weapon_Fire_Timer >= weapon_Fire_Delay)
			{	
				// Squared distances are compared to avoid a square root: 180 * 180 = 32400.
				if(diff.sqrMagnitude <= Range*Range)
				{
					if(SoldierType.Equals("Marine_Troop_RocketGun"))
						FireMissile();
					else
						FireBullet();
				}	
				// The timer resets even when the player is out of range, so a player who comes
				// into range must wait out a fresh delay.
				weapon_Fire_Timer = 0; // Reset Fire delay
			}
		}
		// The timer rises in every state, so a soldier that reaches FIRE after a long run can
		// shoot on its first FIRE frame.
		weapon_Fire_Timer += Time.deltaTime; // Increment delay	

	}
	
	void FireMissile()
	{		
        Instantiate (RocketPrefab, RocketLauncher.transform.position, mTransform.rotation);
	}
		
	void FireBullet()
	{	
		Quaternion rotation = Quaternion.LookRotation(PlayerTransform.position - mTransform.position, Vector3.up);
		Instantiate (BulletPrefab, RocketLauncher.transform.position, rotation);
	}
}
