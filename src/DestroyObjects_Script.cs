/*
 * Lets scenery take damage from weapon hits, tracked in the currenthealth of an Enemy component on
 * the same object. Missiles, rockets and bombs each remove 20 health. At zero the object is
 * darkened and gets an explosion, and water towers, wooden towers and barrels get extra handling.
 * The component and then the whole GameObject are then destroyed. Only objects tagged "target"
 * look up the player weapon script, and only they are re-tagged and reported through SetTag.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyObjects_Script : MonoBehaviour {

    Renderer mainRenderer;
    public GameObject explosion_Prefab;
    public Helicopter_Weapon_Script HelicopterWeaponScript;
    bool isRotated = false;

    public GameObject ExplosionPrefaba;
    Enemy enemyhealth;

	// Use this for initialization
	public virtual void Start () {
        enemyhealth = (Enemy) GetComponent("Enemy");
        // GetComponentInChildren also checks this object itself, so mainRenderer is the first
        // renderer found, and only its materials are darkened.
        mainRenderer = (Renderer) this.gameObject.GetComponentInChildren(typeof(Renderer));
	if (this.gameObject.tag.Equals("target"))
    	HelicopterWeaponScript = (Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
	}

    public virtual void OnCollisionEnter(Collision collision){
        if (collision.gameObject.name .Equals("HomingMissilePrefab(Clone)") || collision.gameObject.name.Equals("RocketProjectile(Clone)") || collision.gameObject.name.Equals("Bomb(Clone)")){


            enemyhealth.currenthealth = enemyhealth.currenthealth - 20;
            // For example, with currenthealth 50, three heavy hits leave 30, 10 and -10, and the
            // third hit takes the wreck path.
            if (enemyhealth.currenthealth <= 0){
				if(this.gameObject.tag.Equals("target"))
					SetTag();
                ChangeMatColor();
                Instantiate(ExplosionPrefaba,this.transform.position,this.transform.rotation);
                // isRotated keeps each tower from being lowered and tilted more than once.
                if (this.gameObject.name.Equals("Water_Tower") && !isRotated){
                    isRotated = true;
                    this.transform.Translate(0, -0.9f, 0);
                    this.transform.Rotate(10, 5, 13);

                }else if (this.gameObject.name.Equals("Wooden_Tower") && !isRotated){
                isRotated = true;
                    this.transform.Translate(0, -2f, 0);
                    this.transform.Rotate(10, 0, -13);

                }else if (this.gameObject.name.Equals("Barrel")){
                    Instantiate(ExplosionPrefaba,this.transform.position,this.transform.rotation);
                }
                Destroy(this);
                
            }
       }else if (collision.gameObject.name.Equals("Bullet(Clone)")) {
                enemyhealth.currenthealth = enemyhealth.currenthealth - 10;
                Instantiate(explosion_Prefab, collision.collider.transform.position, this.transform.rotation);
            }
        // This check runs after every collision of any kind, so an object whose health is already
        // at or below zero is removed on its next contact.
        if(enemyhealth.currenthealth <=0)
        Destroy(this.gameObject);
    }

    public virtual void ChangeMatColor() {

        foreach (Material m in mainRenderer.materials)
        {
            m.SetColor("_Color",new Color(0.165f,0.165f,0.165f,1));
            m.SetColor("_SpecColor",new Color(0,0,0));
        }

    }

	public virtual void SetTag () {
		this.gameObject.tag = "Finish";
		HelicopterWeaponScript.UpdateTargetObjects();
	}

	public virtual void DestroyObject () {
		Destroy(this.gameObject);
	}
}
