/*
 * Turns a press followed by a release or exit on this collider into one of four swipe events. The
 * world-space drag vector decides the direction: the larger axis wins if it exceeds threshold.
 * limiter makes only the first release or exit after a press get checked.
 */
using UnityEngine;

public class Swipe : MonoBehaviour {
	Vector3 start_pos;
	Vector3 end_pos;
	Vector3 direction;
	float threshold = 2.0f;
	// True until the first press, so leaving the collider before any press checks nothing.
	bool limiter = true;

	[SerializeField] UnityEngine.Events.UnityEvent swipe_up;
	[SerializeField] UnityEngine.Events.UnityEvent swipe_down;
	[SerializeField] UnityEngine.Events.UnityEvent swipe_left;
	[SerializeField] UnityEngine.Events.UnityEvent swipe_right;

	void OnMouseDown()
	{
		start_pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		limiter = false;
	}

	void OnMouseUp()
	{
		end_pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		direction = end_pos - start_pos;
		if (!limiter) Check ();
	}

	void OnMouseExit()
	{
		end_pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		direction = end_pos - start_pos;
		if (!limiter) Check ();
	}

	void Check()
	{
		//一度通ったら通過しない
		limiter = true;
		// For example, a drag of (3, 1) fires swipe_right, while (1.5, 0.5) fires nothing because
		// 1.5 is below 2; equal axes fire nothing.
		if (Mathf.Abs (direction.y) < Mathf.Abs(direction.x) && threshold < Mathf.Abs (direction.x)) {
			if (0.0f < direction.x) {
				swipe_right.Invoke ();
			} else {
				swipe_left.Invoke ();
			}
		}
		else if(Mathf.Abs(direction.x) < Mathf.Abs(direction.y) && threshold < Mathf.Abs (direction.y)) {
			if (0.0f < direction.y) {
				swipe_up.Invoke ();
			}
			else {
				swipe_down.Invoke ();
			}
		}
		Reset ();
	}
	void Reset()
	{
		start_pos = new Vector3 (0.0f, 0.0f, 0.0f);
		end_pos = new Vector3 (0.0f, 0.0f, 0.0f);
		direction = new Vector3 (0.0f, 0.0f, 0.0f);
	}
}
