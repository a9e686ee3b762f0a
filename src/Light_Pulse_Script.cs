/*
 * Sets the light's intensity each frame to 5 · sin(5t), a wave that repeats about every 1.26
 * seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Light_Pulse_Script : MonoBehaviour
{
	void Update () {
    	GetComponent<Light>().intensity = Mathf.Sin(Time.time*5)*5;
    }
}
