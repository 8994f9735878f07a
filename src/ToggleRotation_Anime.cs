/*
 * Steps target_object through the change_rotation angles on each call. It tweens from the previous
 * angle to the next and wraps back to index 0 after the last. The collider is disabled for the
 * tween's duration and re-enabled afterwards.
 */
using UnityEngine;
using System.Collections;

public class ToggleRotation_Anime : MonoBehaviour {
	public int roll_state{ get; set; }
	public int pre_roll_state;
	public GameObject target_object;

	[SerializeField] Vector3[] change_rotation;

	public void Change_Rotation() {
		pre_roll_state = roll_state;
		// With three angles, the state goes 0, 1, 2, then wraps to 0 through the zero variant.
		if (roll_state == change_rotation.Length-1) {
			roll_state = 0;
			StartCoroutine(Rotate_Animation_zero());
		} else {
			roll_state++;
			StartCoroutine(Rotate_Animation());
		}
	}

	IEnumerator Rotate_Animation() {
		TweenRotation _tween = target_object.GetComponent<TweenRotation> ();
		Collider _collider = target_object.GetComponent<Collider>();
		_tween.from = change_rotation [pre_roll_state];
		_tween.to = change_rotation [roll_state];
		_tween.ResetToBeginning ();
		_collider.enabled = false;
		_tween.PlayForward ();
		yield return new WaitForSeconds(_tween.duration);
		_collider.enabled = true;
	}

	IEnumerator Rotate_Animation_zero() {
		TweenRotation _tween = target_object.GetComponent<TweenRotation> ();
		Collider _collider = target_object.GetComponent<Collider>();
		// The wrap-around tween starts from the object's current angles rather than from the
		// stored last entry.
		_tween.from = target_object.transform.localEulerAngles;
		_tween.to = change_rotation [0];
		_tween.ResetToBeginning ();
		_collider.enabled = false;
		_tween.PlayForward ();
		yield return new WaitForSeconds(_tween.duration);
		_collider.enabled = true;
	}
}
