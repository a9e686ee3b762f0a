using UnityEngine;

[System.Serializable]
public class MissileHit : MonoBehaviour
{
	public GameObject explosion_Prefab;
	public GameObject target;
	// Use this for initialization
	public virtual void  Start ()
	{
		target = GameObject.Find("mrap_cougar4x4_veh");
	}


	// FixedUpdate is called once per physics step

	public virtual void  FixedUpdate ()
	{
		// A constant forward push in local space, applied each physics step.
		gameObject.GetComponent<Rigidbody>().AddRelativeForce(0,-0.1f,1000);
		
	}

	public virtual void OnCollisionEnter (Collision collision)
	{
	}
}
