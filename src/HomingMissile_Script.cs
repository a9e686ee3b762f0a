/*
 * Flies a guided missile at whatever Helicopter_Weapon_Script.target holds when fuseDelay ends. It
 * steers each physics step, explodes on contact and destroys itself after 10 seconds either way.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HomingMissile_Script : MonoBehaviour
{
	public float missileVelocity=100;
	public float turn=20;
	public float fuseDelay;
	Rigidbody homingMissile;
	public ParticleSystem smokePrefab;
	public AudioClip missileClip;
	Transform target;
	Vector3 targetPos;
	string targetTag;
	public GameObject explosion_Prefab;
	public AudioClip clip;
	// Use this for initialization
	public virtual void  Start ()
	{
		homingMissile = (Rigidbody)transform.GetComponent(typeof(Rigidbody));
		targetTag="target";
		StartCoroutine(Fire());
		// This 10-second timer removes the missile whether or not it has hit anything.
		Invoke ("DestroyObject",10);
	}

	public virtual IEnumerator Fire ()
	{
		//Targeting Closely
		yield return new WaitForSeconds(fuseDelay);
		AudioSource.PlayClipAtPoint(missileClip,transform.position);
		target=Helicopter_Weapon_Script.target;
	}

	public virtual void  FixedUpdate ()
	{
		if (target == null ||homingMissile==null) {
			return;

		}
		// The missile aims 2 units above the target's origin.
		targetPos=new Vector3(target.position.x,target.position.y+2,target.position.z);
		homingMissile.velocity = transform.forward *missileVelocity;
		var targetRotation = Quaternion.LookRotation(targetPos - transform.position);
		homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, turn));
	}

	public virtual void OnCollisionEnter (Collision collision)
	{
			// Any collider not tagged Terrain triggers the blast, camera shake and sound. On a
			// Terrain contact the missile stays alive until its 10-second timer.
			if (collision.gameObject.tag == targetTag || !collision.gameObject.tag.Equals("Terrain")) {

			SmoothFollow cameraFollow=(SmoothFollow)GameObject.Find("main_Camera").GetComponent("SmoothFollow");
			cameraFollow.Shake(0.08f);
				AudioSource.PlayClipAtPoint(clip, collision.transform.position);
				Instantiate (explosion_Prefab, collision.collider.transform.position, transform.rotation);
			smokePrefab.emissionRate=0;
					Destroy (this.gameObject);
				}

	}
	public virtual IEnumerator PlayAudio(){
		transform.GetComponent<AudioSource>().Play();
		yield return null;
	}
	public virtual void DestroyObject(){		Destroy (this.gameObject);
	}
}
