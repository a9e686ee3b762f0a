using UnityEngine;

/// <summary>
/// Spins the main rotor around local up and the tail rotor around local right by RotorsSpeed
/// degrees per frame, so rotor speed follows frame rate.
/// </summary>
public class RotorsAnimation : MonoBehaviour {

// main rotor's transform
public Transform MainRotor;
// tail rotor's transform
public Transform TailRotor;
// rotors speed variable
public float RotorsSpeed = 30;

// update is called once per frame
public void Update () {
 	// rotating main rotor
	MainRotor.Rotate(RotorsSpeed*Vector3.up);
 	// rotating tail rotor
	TailRotor.Rotate(RotorsSpeed*Vector3.right);
}

}
