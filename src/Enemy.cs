using UnityEngine;

/// <summary>
/// The health of a piece of scenery; DestroyObjects_Script takes it down with each heavy hit.
/// </summary>
public class Enemy : MonoBehaviour {
	public float currenthealth = 100;
}
