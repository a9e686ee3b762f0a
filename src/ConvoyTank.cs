/*
 * Drives a tank around four waypoints and turns it into a physics-driven, darkened wreck after
 * enough weapon hits. Update steers toward Target and moves Target to the next waypoint when the
 * tank is within 2 units of one, unless the shared static StopMovement is set. OnCollisionEnter
 * counts hits by projectile name and calls Dismantle. Dismantle activates ExplosionPrefab, re-tags
 * the tank, hands it to physics and schedules StopAnim to remove this component 2 seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class ConvoyTank : MonoBehaviour {
	public GameObject Pos1;
    public GameObject Pos2;
    public GameObject Pos3;
    public GameObject Pos4;
    public Transform Target;
    public GameObject ExplosionPrefab;
    public int CollisionsCount;
    public Renderer BaseRenderer;
    public Renderer TurretRenderer;
    /// <summary>
    /// Static, so one flag pauses every tank at once, and each tank's Start resets it to false.
    /// </summary>
    [NonSerialized]
    public static bool StopMovement;
    Helicopter_Weapon_Script HelicopterWeaponScript;
    public bool Destroyable;

    // Use this for initialization
    public virtual void Start () {
		
    	Target = Pos1.transform;
        StopMovement = false;
        // Only the z of the center of mass is set, to -2; x and y keep the values Unity computed.
        Vector3 com = this.GetComponent<Rigidbody>().centerOfMass;
        com.z = -2;
        this.GetComponent<Rigidbody>().centerOfMass = com;

        HelicopterWeaponScript = (Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
		
	}
	
    // Update is called once per frame
    public virtual void Update () {
        // Select next Target once current Target gets reached
        if(Vector3.Distance(transform.position,Pos1.transform.position) < 2) {
            // The checks run in order, so a tank within 2 units of two waypoints takes the first
            // match. The cycle goes 1 to 2 to 3 to 4 and back to 1.
            Target = Pos2.transform;
        } else if(Vector3.Distance(transform.position,Pos2.transform.position) < 2) {
            Target = Pos3.transform;
        } else if(Vector3.Distance(transform.position,Pos3.transform.position) < 2) {
            Target = Pos4.transform;
        } else if(Vector3.Distance(transform.position,Pos4.transform.position) < 2) {
            Target = Pos1.transform;
        }

        if(!StopMovement) {

            Vector3 targetPos = Target.position;
            var SmoothRotation = Quaternion.LookRotation(targetPos - transform.position, Vector3.up);
            // Each frame the slerp covers deltaTime*3.5 of the remaining angle, about 0.058 at 60
            // fps, so turning eases out. MoveTowards caps movement at 25.5 units per second, about
            // 0.43 per frame at 60 fps, and never overshoots the waypoint.
            transform.rotation = Quaternion.Slerp(transform.rotation, SmoothRotation, Time.deltaTime * 3.5f);

            transform.position = Vector3.MoveTowards(transform.position, Target.position, Time.deltaTime * 25.5f);
        }
	}
	
    public virtual void OnCollisionEnter(Collision collision) {

        string missile = collision.gameObject.name;
        // Homing missiles and bombs wreck the tank at once. Rockets and bullets add to one shared
        // counter, so 5 bullets followed by 1 rocket also reaches 6 and dismantles.
        if(missile.Equals("HomingMissilePrefab(Clone)") || missile.Equals("Bomb(Clone)") ) {
            Dismantle();
        } else if(missile.Equals("RocketProjectile(Clone)")) {
            CollisionsCount++;
            if(CollisionsCount >= 6)
                Dismantle();
        } else if(missile.Equals("Bullet(Clone)")) {
            CollisionsCount++;
            if(CollisionsCount >= 20) Dismantle();
        }

    }

    public virtual void Dismantle() {
        
        ExplosionPrefab.SetActive(true);
        // The tag changes before UpdateTargetObjects is called, and only tanks marked Destroyable
        // notify the weapon script.
        this.gameObject.tag = "Finish";

        if(Destroyable)
            HelicopterWeaponScript.UpdateTargetObjects();

        Invoke("StopAnim", 2);
        // Clearing kinematic mode and all constraints lets the relative upward force of 50 lift
        // and tumble the body.
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * 50);
        // Reading materials gives this renderer its own copies, so only this tank turns dark grey
        // with no specular highlight.
        foreach (Material m in BaseRenderer.materials)
        {
            m.SetColor("_Color",new Color(0.165f,0.165f,0.165f,1));
            m.SetColor("_SpecColor",new Color(0,0,0));
        }
        foreach (Material m in TurretRenderer.materials)
        {
            m.SetColor("_Color",new Color(0.165f,0.165f,0.165f,1));
            m.SetColor("_SpecColor",new Color(0,0,0));
        }
    }

    /// <summary>
    /// Removing only this component ends patrol and hit handling, while the wreck GameObject stays
    /// in the scene.
    /// </summary>
    public virtual void StopAnim() {
        Destroy(this);
    }

    public virtual void DestroyGameObject() {
        Destroy(this.gameObject);
    }
	
}
