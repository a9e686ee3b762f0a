/*
 * Flies an enemy helicopter around four waypoints and turns it into a spinning, darkened wreck
 * after enough hits. Update always steers toward Target, moves to the next waypoint within 2
 * units, and spins the body once Hit is set. OnCollisionEnter counts hits by projectile name and
 * calls Dismantle. Dismantle re-tags the helicopter, notifies the player weapon script and hands
 * the body to physics. It also schedules StopAnim for 4 seconds later, which removes this
 * component and stops the Fly animation.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyHeliAI : MonoBehaviour {
    Transform mTransform;
    public GameObject Pos1;
    public GameObject Pos2;
    public GameObject Pos3;
    public GameObject Pos4;
    public Transform Target;
    public GameObject ExplosionPrefab;
    public int CollisionsCount;

    Helicopter_Weapon_Script HelicopterWeaponScript;
    private bool Hit;

    public virtual void Awake () {
        // The transform is cached before Start runs, so every Update reads mTransform.
        mTransform = this.transform;
	}
	
    // Use this for initialization
	public virtual void Start () {

        Target = Pos1.transform;

        Vector3 com = this.GetComponent<Rigidbody>().centerOfMass;
        com.z = -2;
        // Only the z of the center of mass is set, to -2; x and y keep the values Unity computed.
        this.GetComponent<Rigidbody>().centerOfMass = com;
  		HelicopterWeaponScript = (Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
	}
	
	// Update is called once per frame
	public virtual void Update () {

        // Waypoints are checked in order from 1 to 4, and the first one within 2 units picks the
        // next, wrapping from 4 back to 1.
        if(Vector3.Distance(mTransform.position,Pos1.transform.position) < 2) {
            Target = Pos2.transform;
        } else if(Vector3.Distance(mTransform.position,Pos2.transform.position) < 2) {
            Target = Pos3.transform;
        } else if(Vector3.Distance(mTransform.position,Pos3.transform.position) < 2) {
            Target = Pos4.transform;
        } else if(Vector3.Distance(mTransform.position,Pos4.transform.position) < 2) {
            Target = Pos1.transform;
        }

        Vector3 targetPos = Target.position;
        var SmoothRotation = Quaternion.LookRotation(targetPos - mTransform.position, Vector3.up);
        // Turning and speed are gentler than a tank's: each frame covers deltaTime*1.5 of the
        // remaining angle, and speed is at most 10.5 units per second.
        mTransform.rotation = Quaternion.Slerp(mTransform.rotation, SmoothRotation, Time.deltaTime * 1.5f);

        mTransform.position = Vector3.MoveTowards(mTransform.position, Target.position, Time.deltaTime * 10.5f);

        if(Hit)
            mTransform.Rotate(new Vector3(0,3,0));
        
	}

    public virtual void OnCollisionEnter(Collision collision) {

        string missile = collision.gameObject.name;
        // Rockets and bullets share one counter: a rocket dismantles once the total reaches 6,
        // while a bullet needs the total to reach 20.
        if(missile.Equals("HomingMissilePrefab(Clone)") || missile.Equals("Bomb(Clone)") ) {
                Dismantle();
        } else if(missile.Equals("RocketProjectile(Clone)")) {
			CollisionsCount ++;
            if(CollisionsCount>=6)
                Dismantle();
        } else if(missile.Equals("Bullet(Clone)")) {
            CollisionsCount ++;
            if(CollisionsCount >= 20)
                Dismantle();
        }
    }

    public virtual void Dismantle() {
        if(Hit) return;
        Hit = true;
        ExplosionPrefab.SetActive(true);
        this.gameObject.tag = "Finish";
        HelicopterWeaponScript.UpdateTargetObjects();
        Invoke("StopAnim", 4);
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

         foreach (Material m in this.GetComponent<Renderer>().materials)
        {
            m.SetColor("_Color",new Color(0.165f,0.165f,0.165f,1));
            m.SetColor("_SpecColor",new Color(0,0,0));
        }
    }

    public virtual void StopAnim() {
        // Destroy takes effect at the end of the frame, so the next line still stops the Fly
        // animation.
        Destroy(this);
        this.GetComponent<Animation>().Stop("Fly");
    }

	public virtual void DestroyGameObject() {
		Destroy(this.gameObject);
	}
}
