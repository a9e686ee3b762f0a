/*
 * Steers a homing missile toward the object tagged "Player" for up to 10 seconds and shakes the
 * main camera on impact. Fire waits fuseDelay, plays the launch sound and finds the target, and
 * FixedUpdate returns early until then. Each physics step resets velocity along the current
 * forward axis and turns the missile at most turn degrees toward a point 2 units above the player.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class MissilePrefab_Script : MonoBehaviour {
	public float missileVelocity;
    public float turn;
    public float fuseDelay;
    public ParticleSystem smokePrefab;
    public AudioClip missileClip;
    public AudioClip explosionClip;
    public GameObject explosion_Prefab;

    private Rigidbody homingMissile;
    private Transform target;
    private string targetTag;

    private Vector3 targetPos;

    /// <summary>
    /// These defaults apply unless serialized values replace them.
    /// </summary>
    public MissilePrefab_Script () {
        missileVelocity = 100;
        turn = 20;
    }

    // Use this for initialization
    public virtual void Start () {
        homingMissile = GetComponent<Rigidbody>();
        targetTag = "Player";
        StartCoroutine(Fire()) ;
        Invoke ("DestroyObject", 10);
    }

    public virtual IEnumerator Fire () {
        yield return new WaitForSeconds(fuseDelay);
        AudioSource.PlayClipAtPoint(missileClip, this.transform.position);

        target = GameObject.FindGameObjectWithTag(targetTag).transform;

    }

    // Update is called once per frame
    public virtual void FixedUpdate () {
        
        if (target == null || homingMissile == null) 
            return;

        targetPos = new Vector3(target.position.x, target.position.y + 2, target.position.z);

        // Velocity is reassigned every step, so speed stays at missileVelocity and the path
        // follows only the rotation.
        homingMissile.velocity = this.transform.forward * missileVelocity;
        
        Quaternion newRotation = Quaternion.LookRotation(targetPos - this.transform.position);
        
        homingMissile.MoveRotation(Quaternion.RotateTowards(this.transform.rotation, newRotation, turn));
         
        Vector3 dist = targetPos - this.transform.position;
        // Steering stops only within 1 unit (squared distance 1), so the missile keeps correcting
        // almost until impact.
        if (dist.sqrMagnitude <= 1)
            turn = 0;
        
    }

    public virtual void OnCollisionEnter (Collision collision) {
        if (collision.gameObject.tag == targetTag) {

            // At impact the camera is found by the name "main_Camera", and its SmoothFollow
            // component gets Shake with 0.06.
            SmoothFollow fol = (SmoothFollow) GameObject.Find("main_Camera").GetComponent("SmoothFollow");
            fol.Shake(0.06f);
            
            AudioSource.PlayClipAtPoint(explosionClip, this.transform.position);
            Instantiate(explosion_Prefab, collision.collider.transform.position, this.transform.rotation);
            // Setting emissionRate to 0 stops new smoke particles from being emitted.
            smokePrefab.emissionRate = 0;
            Destroy(this.gameObject); 
        }
        
    }

    public virtual void DestroyObject () {
        Destroy(this.gameObject);
    }
}
