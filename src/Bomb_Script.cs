using UnityEngine;
using System;

[System.Serializable]
public class Bomb_Script : MonoBehaviour{

    /*The explosion prefab instantiated upon a bomb collision*/
    public GameObject explosion_prefab;

    /*Has the bomb hit something and exploded yet? That is we do not have a counter that collides more than once*/
    public bool exploded = false;

    /*causes the bomb to explode upon collision*/
    void OnCollisionEnter(Collision collision){
        // The exploded flag limits this to one explosion prefab, and the break below to one blast
        // however many contact points the collision reports.
        foreach (ContactPoint hit in collision.contacts)
        {
            /*if we have not exploded, explode and dont explode again*/
            if (exploded == false)
            {
                /*set the exploded flag, we have now exploded*/
                this.exploded = true;
                /*create the explosion prefabe*/
                Instantiate(explosion_prefab, hit.point, Quaternion.identity);
            }
            DestroyObject();
            // Blast radius is 15 and power is 10000. The upward modifier of 3 lifts bodies as well
            // as pushing them.
            float radius = 15.0F;
            float power = 10000.0F;
            Vector3 explosionPos = hit.point;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
            foreach (Collider hit1 in colliders)
            {
                if (hit1 && hit1.GetComponent<Rigidbody>())
                {
                    // Soldiers are found by exact object name, and each must carry a
                    // SoldiersScript.
                    if (hit1.name.Equals("Marine_Troop_rifle") || hit1.name.Equals("Marine_Troop_RocketGun"))
                    {
                        SoldiersScript s = hit1.gameObject.GetComponent("SoldiersScript") as SoldiersScript;
                        s.Destroyed = true;
                    }
                    // Constraints are cleared so the blast can move and rotate the body freely.
                    hit1.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    hit1.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 3.0F);
                }
            }
            break;

        }
    }

    public void DestroyObject() { Destroy(gameObject); }
    
}
