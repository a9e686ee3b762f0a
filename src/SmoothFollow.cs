using UnityEngine;

/// <summary>
/// The camera's follower: after the frame's moves it eases the camera to distance behind its target
/// and height above it, looking at it. Shake jitters the camera for a moment.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 20;
	public float height = 10;
	public float heightDamping = 5;
	public float rotationDamping = 3;
	public float shakeTime = 0.5f;

	private float shakeAmount;
	private float shakeLeft;

	public void LateUpdate () {
		if (target == null) return;
		float angle = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
		float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
		Vector3 position = target.position - Quaternion.Euler(0, angle, 0) * Vector3.forward * distance;
		position.y = y;
		transform.position = position;
		transform.rotation = Quaternion.LookRotation(target.position - position);
		if (shakeLeft > 0) {
			shakeLeft -= Time.deltaTime;
			transform.position += new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
		}
	}

	public void Shake (float amount) {
		shakeAmount = amount;
		shakeLeft = shakeTime;
	}
}
