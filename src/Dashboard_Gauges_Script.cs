using UnityEngine;
using System;

[System.Serializable]
public class Dashboard_Gauges_Script : MonoBehaviour{

    //a link to the player helicopter
    public GameObject player_gameobject;
    //the texture for the altimeter
    public Texture altimeter_texture;
    //an array of textures for the throttle gauge
    public Texture[] throttle_texture;

    //the current helicopter throttle, determins the texture to be used on the gauge
    float helicopter_throttle;

	/// <summary>
	/// The ray starts one unit below the helicopter and points straight down. If it hits nothing,
	/// hit.distance stays 0 and the gauge reads "0 m".
	/// </summary>
	void OnGUI () {
        helicopter_throttle = player_gameobject.GetComponent<Helicopter_Script>().rotor_Velocity;
        //Create a raycast for determining altitude
        RaycastHit hit = new RaycastHit();
        //Fire the raycast to get the distance to the ground.  If no ground is hit, the raycast will return false for collision
        Physics.Raycast((player_gameobject.transform.position - Vector3.up), -Vector3.up, out hit);
        //Draw the altimeter gauge
        GUI.Label(new Rect(0,0, 128, 128), altimeter_texture);
        //Draw the throttle gauge
        GUI.Label(new Rect(0,128,128,128), throttle_texture[(int)(helicopter_throttle * 10)]);
        //Draw the numerical altitude indicator.  The altitude is the ammount of distance between the ground and the helicopter (length of the raycast)
        GUI.Label(new Rect(40,40,256,256), Mathf.Round(hit.distance)+" m");
        //Draw the "E.N.G." label
        GUI.Label(new Rect(20, 182, 256, 256), "ENG");
	}
}
