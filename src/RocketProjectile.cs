/*
 * Launches a rocket on a ballistic arc toward the helicopter's CrossHairTargetPos. On impact it
 * spawns an explosion and pushes nearby rigidbodies away, flagging marine troops as destroyed.
 */
using UnityEngine;

[System.Serializable]
public class RocketProjectile : MonoBehaviour
{
	public GameObject explosion_Prefab;
	
	private float TimeToTarget=1;
	
	Vector3 targetPos;
	Animator animator;
    private bool exploded;

    // Use this for initialization
    public virtual void  Start ()
	{
        Helicopter_Weapon_Script HelicopterWeaponScript=(Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
        targetPos = HelicopterWeaponScript.CrossHairTargetPos ;
        float targetDistance=Vector3.Distance(targetPos,transform.position);
        // Closer aims use a shorter flight time, so the arc is flatter and faster.
        if(targetDistance<300) TimeToTarget = 0.4f;
		Vector3 velocity =calculateBestThrowSpeed(transform.position, targetPos, TimeToTarget);
		
		// VelocityChange sets the speed directly, ignoring the rigidbody's mass.
		GetComponent<Rigidbody>().AddForce(velocity, ForceMode.VelocityChange); 
		Invoke("DestroyObject",5);
	}
	
	
	public virtual Vector3 calculateBestThrowSpeed (Vector3 origin, Vector3 target, float timeToTarget)
	{
		
		Vector3 toTarget=target-origin;
		
		Vector3 toTargetXZ=toTarget;
		toTargetXZ.y=0;
		
		float y=toTarget.y;
		float xz=toTargetXZ.magnitude;
		
		float t=timeToTarget;
		// The height after time t is v0y·t − ½g·t², so v0y = y/t + ½g·t. Example: a drop of 50
		// with t=1 and g=9.81 gives −45.095, and 300 horizontal units give speedXZ=300.
		float v0y=(y/t+0.5f*Mathf.Abs(Physics.gravity.magnitude)*t);
		
		float speedXZ=xz/t;
		
		Vector3 result=toTargetXZ.normalized;
		result*=speedXZ;
		result.y = v0y;
		
		return result;
	}

	
	public virtual void OnCollisionEnter (Collision collision)
	{
       
		
		foreach (ContactPoint contact in collision.contacts)
			
		{
            if (!exploded)
            {
                exploded = true;
				Instantiate(explosion_Prefab,contact.point,transform.rotation);

			}
			Destroy (gameObject);
			Destroy (this);

			// Every rigidbody within 15 units is unconstrained and pushed with power 10000 and
			// upward modifier 3. Troops with the two matched names get Destroyed set first.
			float radius = 15.0F;
			float power = 10000.0F;
			
			Vector3 explosionPos = contact.point;
			Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
			foreach (Collider hit in colliders) {
				if (hit&&hit.GetComponent<Rigidbody>()) {


					if(hit.name.Equals("Marine_Troop_rifle")||hit.name.Equals("Marine_Troop_RocketGun")) {
						SoldiersScript soldier= (hit.gameObject.GetComponent("SoldiersScript") as SoldiersScript);
						soldier.Destroyed = true;

					}
					hit.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					hit.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 3.0F);
				}
			}
			// One blast a collision, however many contact points it reports.
			break;
		}
		
	}

	public virtual void DestroyObject(){
		Destroy(gameObject);
		Destroy(this);
	}
	
	
	
}
