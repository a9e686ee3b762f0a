using UnityEngine;

/// <summary>
/// The stick: hor and ver follow the Horizontal and Vertical axes each frame.
/// </summary>
public class Movement : MonoBehaviour {
	public float hor;
	public float ver;

	public void Update () {
		hor = Input.GetAxis("Horizontal");
		ver = Input.GetAxis("Vertical");
	}
}
