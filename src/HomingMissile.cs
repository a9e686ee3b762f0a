/*
 * Flies a missile that, after fuseDelay, locks onto the nearest target-tagged object, steers
 * toward it each physics step and explodes on hitting a target.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HomingMissile : MonoBehaviour
{
	public float missileVelocity=300;
	public float turn=20;
	public Rigidbody homingMissile;
	public float fuseDelay;
	public GameObject missileMod;
	public ParticleSystem smokePrefab;
	public AudioClip missileClip;
	Transform target;
	public int missileForce;
	public GameObject explosion_Prefab;
	// Use this for initialization
	public virtual void  Start ()
	{
		homingMissile = (Rigidbody)transform.GetComponent(typeof(Rigidbody));
		StartCoroutine(Fire());
	}


	public virtual IEnumerator Fire ()
	{
		//Targeting Closely
		yield return new WaitForSeconds(fuseDelay);
		AudioSource.PlayClipAtPoint(missileClip,transform.position);

		// Squared distances are compared, which orders them the same as true distances without a
		// square root.
		var distance= Mathf.Infinity;
		foreach(GameObject t in GameObject.FindGameObjectsWithTag("target")) {
			var diff = (t.transform.position - transform.position).sqrMagnitude;
			if(diff < distance) {
				distance = diff;
				target = t.transform;
			}
		}
	}

	public virtual void  FixedUpdate ()
	{
		// The missile does not move under this script until Fire has chosen a target.
		if (target == null || homingMissile==null) {
			return;

		}
		homingMissile.velocity = transform.forward * missileVelocity;
		var targetRotation = Quaternion.LookRotation(target.position - transform.position);
		// RotateTowards turns at most turn degrees per physics step, so the turn rate depends on
		// the fixed timestep.
		homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, turn));
	}	

	public virtual void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "target") {
		Instantiate (explosion_Prefab, collision.collider.transform.position, transform.rotation);
			smokePrefab.emissionRate=0;
						Destroy (missileMod.gameObject);
						Destroy (this.gameObject);

				}
	}
}
