using UnityEngine;
using System;

[System.Serializable]
public class BulletProjectile : MonoBehaviour{
    private float TimeToTarget;
    private Vector3 targetPos;
    private Animator animator;

    // Use this for initialization
    public BulletProjectile()
    {
       // This is the default flight time. Start shortens it for near targets.
       TimeToTarget = 0.4f;
    }
	public void Start () {
        Helicopter_Weapon_Script HelicopterWeaponScript = (Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
        targetPos = HelicopterWeaponScript.CrossHairTargetPos;        
        // Targets within 300 units are reached in 0.2 seconds instead of 0.4.
        if ((targetPos - transform.position).sqrMagnitude < (300*300)) { TimeToTarget = 0.20f; }
        Vector3 velocity = calculateBestThrowSpeed(transform.position, targetPos, TimeToTarget);
        // VelocityChange sets the speed directly, with no effect from mass.
        GetComponent<Rigidbody>().AddForce(velocity, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Gives the launch velocity that reaches the target after timeToTarget seconds under gravity.
    /// For 10 units horizontal, 0 vertical, t 0.2 and gravity 9.81, the horizontal speed is 50 and
    /// the vertical speed is 0.981.
    /// </summary>
    public Vector3 calculateBestThrowSpeed(Vector3 origin, Vector3 target, float timeToTarget)
    {
        // calculate vectors
        Vector3 toTarget = target - origin;
        // Only the horizontal part of the offset is kept, for direction and distance.
        Vector3 toTargetXZ = toTarget;
        toTargetXZ.y = 0;

        // calculate xz and y
        float y = toTarget.y;
        float xz = toTargetXZ.magnitude;

        // calculate starting speeds for xz and y. Physics forumulase deltaX = v0 * t + 1/2 * a * t * t
        // where a is "-gravity" but only on the y plane, and a is 0 in xz plane.
        // so xz = v0xz * t => v0xz = xz / t
        // and y = v0y * t - 1/2 * gravity * t * t => v0y * t = y + 1/2 * gravity * t * t => v0y = y / t + 1/2 * gravity * t
        float t = timeToTarget;
        float v0y = y / t + 0.5f * Physics.gravity.magnitude * t;
        float v0xz = xz / t;

        // create result vector for calculated starting speeds
        Vector3 result = toTargetXZ.normalized;        // get direction of xz but with magnitude 1
        result *= v0xz;                                // set magnitude of xz to v0xz (starting speed in xz plane), 
        result.y = v0y;                                // set y to v0y (starting speed of y plane)

        return result;
    }

    public void OnCollisionEnter(Collision collision) {
        foreach (ContactPoint hit in collision.contacts)
        {
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so the blast code below still runs.
            Destroy(this);
            // The bullet blast is smaller than the bomb blast: radius 10, power 1000.
            float radius = 10.0F;
            float power = 1000.0F;
            Vector3 explosionPos = hit.point;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
            foreach (Collider hit1 in colliders)
            {
                if (hit1 && hit1.GetComponent<Rigidbody>())
                {
                    if (hit1.name.Equals("Marine_Troop_rifle") || hit1.name.Equals("Marine_Troop_RocketGun"))
                    {
                        SoldiersScript s = hit1.gameObject.GetComponent("SoldiersScript") as SoldiersScript;
                        s.Destroyed = true;
                    }
                    hit1.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    hit1.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 3.0F);
                }
            }
            // One blast a collision, however many contact points it reports.
            break;
        }
    }

    public void DestroyObject() { Destroy(gameObject); Destroy(this); }
}
