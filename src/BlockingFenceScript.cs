using UnityEngine;
using System;

[System.Serializable]
public class BlockingFenceScript : MonoBehaviour{

    // Use this for initialization
	public void Start () {
		// The fence stays hidden until something touches it.
		GetComponent<Renderer>().enabled = false;
    }
	
	// Update is called once per frame
	public void Update () {}

	public void OnCollisionEnter(Collision collision) { GetComponent<Renderer>().enabled = true; }

	/// <summary>
	/// Any single contact ending hides the fence, even if another body still touches it.
	/// </summary>
	public void OnCollisionExit (Collision collision) { GetComponent<Renderer>().enabled = false; }

}
