using UnityEngine;

/// <summary>
/// Follows one finger for Helicopter_Script: Clean clears isDirty before each touch pass, Update
/// records the finger's touch and marks it seen, End ends the tracking.
/// </summary>
public class TouchTracker {
	public int fingerId;
	public bool isDirty;
	public Touch touch;

	public TouchTracker(Touch touch, Transform target) {
		fingerId = touch.fingerId;
		Update(touch);
	}

	public void Clean() {
		isDirty = false;
	}

	public void Update(Touch touch) {
		this.touch = touch;
		isDirty = true;
	}

	public void End() {
		isDirty = false;
	}
}
