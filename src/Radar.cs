using UnityEngine;

/// <summary>
/// Draws a dot for each object tagged "target" within range of the player, placed by its offset
/// in the player's heading: ahead is up, right is right.
/// </summary>
public class Radar : MonoBehaviour {
	public Texture2D blip;
	public Rect area = new Rect(20, 20, 160, 160);
	public float range = 1000;
	public float dotSize = 6;

	public void OnGUI () {
		GameObject player = GameObject.FindWithTag("Player");
		if (player == null) return;
		Quaternion heading = Quaternion.Inverse(Quaternion.Euler(0, player.transform.eulerAngles.y, 0));
		float scale = area.width * 0.5f / range;
		foreach (GameObject target in GameObject.FindGameObjectsWithTag("target")) {
			Vector3 offset = heading * (target.transform.position - player.transform.position);
			offset.y = 0;
			if (offset.magnitude > range) continue;
			float x = area.x + area.width * 0.5f + offset.x * scale - dotSize * 0.5f;
			float y = area.y + area.height * 0.5f - offset.z * scale - dotSize * 0.5f;
			GUI.DrawTexture(new Rect(x, y, dotSize, dotSize), blip);
		}
	}
}
