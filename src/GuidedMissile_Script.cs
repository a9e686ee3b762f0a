/*
 * Steers a short-lived homing missile toward the object tagged "Player". Start begins Fire and
 * schedules DestroyObject after 2 seconds. Fire waits fuseDelay before finding the target, and
 * until then FixedUpdate does nothing. After that FixedUpdate pushes the missile forward and turns
 * it toward a point 2 units above the player. Hitting the player plays a sound, spawns an
 * explosion and destroys the missile.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class GuidedMissile_Script : MonoBehaviour {
	
	public float missileVelocity;
    public float turn;
    public float fuseDelay;
    public ParticleSystem smokePrefab;
    public AudioClip missileClip;
    public AudioClip explosionClip;
    public GameObject explosion_Prefab;

    private Rigidbody homingMissile;
    private Transform target;
    private Vector3 targetPos;
    private string targetTag;

    /// <summary>
    /// These defaults apply unless serialized values replace them.
    /// </summary>
    public GuidedMissile_Script () {
        missileVelocity = 100;
        turn = 20;
    }

    public virtual void Start () {
        homingMissile = GetComponent<Rigidbody>();
        targetTag = "Player";
        StartCoroutine(Fire()) ;
        // With this 2-second lifetime, a fuseDelay of 2 or more leaves the missile without a
        // target.
        Invoke ("DestroyObject", 2);
    }

    public virtual IEnumerator Fire () {
        yield return new WaitForSeconds(fuseDelay);
        AudioSource.PlayClipAtPoint(missileClip, this.transform.position);
        target = GameObject.FindGameObjectWithTag(targetTag).transform;
    }

    public virtual void FixedUpdate () {
        if (target == null || homingMissile == null) 
            return;

        targetPos = new Vector3(target.position.x, target.position.y + 2, target.position.z);
        homingMissile.velocity = this.transform.forward * missileVelocity;
        Quaternion newRotation = Quaternion.LookRotation(targetPos - this.transform.position);
        // turn is the largest rotation in degrees per physics step; for example, 20 at a 0.02 s
        // step allows 1000 degrees per second.
        homingMissile.MoveRotation(Quaternion.RotateTowards(this.transform.rotation, newRotation, turn));
        Vector3 dist = targetPos - this.transform.position;
        // Within 10 units (squared distance 100) steering stops, and the missile keeps its last
        // heading.
        if (dist.sqrMagnitude <= 100)
            turn = 0;
    }

    public virtual void OnCollisionEnter (Collision collision) {
        if (collision.gameObject.tag == targetTag) {
            AudioSource.PlayClipAtPoint(explosionClip, this.transform.position);
            Instantiate(explosion_Prefab, collision.collider.transform.position, this.transform.rotation);
            smokePrefab.emissionRate = 0;
            Destroy(this.gameObject); 
        }
        
    }

    public virtual void DestroyObject () {
        Destroy(this.gameObject);
    }
}
