/*
 * Homing missile aimed at the player. Start launches the Fire coroutine, which waits fuseDelay,
 * plays the launch sound and then looks up the object tagged "Player". Until that lookup runs,
 * FixedUpdate returns early, so the missile gets no thrust. After that, each physics step drives
 * the missile along its nose and turns the nose toward a point 2 units above the target. The
 * missile removes itself on touching the target, or after 2 seconds whichever comes first.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class RocketPrefab_Script : MonoBehaviour
{  	
	public float missileVelocity = 100f;
	public float turn = 20f;
	public float fuseDelay = 0f;
	public ParticleSystem smokePrefab;
	public AudioClip missileClip;
	public AudioClip explosionClip;
	public GameObject explosion_Prefab;
	private Rigidbody homingMissile;
	private Transform target;
	private Vector3 targetPos;
	private string targetTag;
	
	void Start () {
		// Initialize
		// Homing-Missile
		homingMissile = transform.GetComponent<Rigidbody>();
		targetTag = "Player"; // Set enemy tag
		StartCoroutine (Fire ());
		// This lifetime cap starts counting at Start, not after the fuse, so a fuseDelay of 2
		// seconds or more removes the missile before it ever homes.
		Invoke("DestroyObject",2);
		
	}
	
	IEnumerator Fire () {

	yield return new WaitForSeconds(fuseDelay);

	// Play homing missile sound
	AudioSource.PlayClipAtPoint (missileClip, transform.position);
	// Find target and set target position
	target = GameObject.FindGameObjectWithTag(targetTag).transform;
	}
			
	void FixedUpdate () {
	
	if (target == null || homingMissile == null) return;
	
		// Thrust and move towards the target
	targetPos = new Vector3(target.position.x, target.position.y + 2f,target.position.z);
	// Velocity is overwritten every step rather than added to, so the speed stays fixed at
	// missileVelocity and only the heading changes.
	homingMissile.velocity = transform.forward * missileVelocity;
	Quaternion rot = Quaternion.LookRotation(targetPos - transform.position);
	// turn is a maximum in degrees per physics step; at the default 20 and a 0.02 s step the nose
	// can swing up to 1000 degrees a second.
	homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, rot, turn));
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
			// Check for collision with target
			if (collision.gameObject.tag == targetTag) {
				// Play explosion sound
				AudioSource.PlayClipAtPoint (explosionClip, transform.position);
				// Instantiate explosion prefab
				Instantiate (explosion_Prefab, collision.collider.transform.position, transform.rotation);
				smokePrefab.emissionRate = 0;
				// Destroy this gameObject
				Destroy(gameObject);
			}
	}
	
	public virtual void DestroyObject() {	
		Destroy(gameObject);
	}
}
