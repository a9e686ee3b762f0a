/*
 * Casts a ray forward from this object each frame and draws a crosshair above screen centre, using
 * the red texture while the last hit object is tagged "target".
 */
using System;
using UnityEngine;

[Serializable]
public class TestCross : MonoBehaviour
{
	public Texture2D crosshair;
	public Texture2D redCrosshair;
	public Rect position;
	public RaycastHit hit;
	public float ScreenHeight;
	public float ScreenWidth;
	public bool isEnemy;
	public float dist;
	private Transform mTransform;
	
	public TestCross()
	{
		dist = 500;
	}

	public virtual void Start()
	{
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
	}

	public virtual void Update()
	{
		// isEnemy changes only when the ray hits something within 1000 units; a miss keeps the
		// previous value.
		if (Physics.Raycast(transform.position,transform.forward,out hit,1000))
			isEnemy = hit.transform.tag == "target";
	}

	public virtual void OnGUI()
	{
		Texture2D texture = crosshair;
		if (isEnemy)
			texture = redCrosshair;
		// A square 5% of screen width, centred horizontally and raised by 20% of the height cached
		// at Start: on 1000x500 it is 50 px at (475, 125).
		GUI.DrawTexture(new Rect(Screen.width * 0.5f - Screen.width * 0.05f * 0.5f,-ScreenHeight * 0.2f + Screen.height * 0.5f - Screen.width * 0.05f * 0.5f,Screen.width * 0.05f,Screen.width * 0.05f),texture);
	}
}
