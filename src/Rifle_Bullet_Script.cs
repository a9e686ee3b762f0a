/*
 * Fires a short-lived bullet at the Player-tagged object and spawns one impact effect when it
 * hits.
 */
using UnityEngine;

[System.Serializable]
public class Rifle_Bullet_Script : MonoBehaviour
{
	public GameObject explosion_Prefab;
	
	Vector3 Destination;
    private bool Exploded;
	
	
	// Use this for initialization
	public virtual void  Start ()
	{
        Exploded = false;
		Destination = GameObject.FindGameObjectWithTag("Player").transform.position;
		
		
		// Only the bullet's own position is scaled by a random 0.98–1.03 factor, which jitters the
		// aim direction.
		transform.rotation = Quaternion.LookRotation(Destination-transform.position*Random.Range(0.98f,1.03f),Vector3.up);
        GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 5000);
        Invoke("DestroyObject", 1);

    }

    public virtual void  OnCollisionEnter (Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
			{
				// Exploded keeps a single impact effect per bullet, even when a collision reports
				// several contacts.
				if (!Exploded) {
					Exploded=true;
					Instantiate (explosion_Prefab, contact.point, transform.rotation);
				}
				Destroy (gameObject);
		}
	}

	public virtual void DestroyObject(){
		Destroy(gameObject);
	}

	
	
	
}
