/*
 * Draws two fixed text labels on every GUI pass: one of credits, and one listing the keys for
 * throttle, sideways, forward and backward movement, and turning.
 */
using UnityEngine;
using System;

[System.Serializable]
public class In_Game_Instruction_Script : MonoBehaviour{

    /*This method displays the in game instructions*/
    void OnGUI () {
        GUI.Label(new Rect(130,5,500,100), "Copyright Sam Porter, 2010\n\nAll artwork in this tutorial was found free online via Turbosquid.com\nthis tutorial can be found on my website, www.samporter.example/Blog");
        // Placed 75 pixels below the first label, so the two boxes overlap slightly.
        GUI.Label(new Rect(130,80,500,100), "Use the W and S keys to adjust the throttle,\nA and D keys to move the helicopter sideways,\nUP and DOWN to move the helicopter forward and backward,\nand LEFT and RIGHT to turn the helicopter left and right.");
    }
}
