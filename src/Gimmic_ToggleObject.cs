/*
 * Drives a puzzle in which each input object cycles through input_max states when tapped, shown by
 * sprite, color, position or rotation depending on mode. input_num holds each object's current
 * state. The states are concatenated into a string and compared with answer_text, and a match
 * disables the input colliders and fires clear. Code 100 checks, and 101 resets each object to
 * state 0.
 */
using UnityEngine;

public class Gimmic_ToggleObject : MonoBehaviour {
	public int[] input_num { get; set; }

	[SerializeField] Mode mode;
	[SerializeField] GameObject[] input_objs;
	[SerializeField] SpriteController[]	change_sprt;
	[SerializeField] Vector3[] change_transform;
	[SerializeField] Color[] change_color;

	public string	answer_text;
	public int	input_max;
	public bool	autocheck;

	[SerializeField] UnityEngine.Events.UnityEvent clear;

	public enum Mode : int {
		Sprite = 0,
		Color,
		Position,
		Rotation,
	}

	void Start() {
		// Sized to input_objs in Start, so ToggleInput must not run before Start.
		input_num = new int[input_objs.Length];
	}

	public void ToggleInput(int num) {

		AudioController.Play ("common_btn02");
		if (num == 100) {
			// enter
			ToggleCheck ();
		} else if (num == 101) {
			// reset
			TenkeyReset ();
		} else {
			// Cycles the state through 0 to input_max-1; for example, input_max 3 gives 0, 1, 2,
			// 0.
			if (input_num[num] == (input_max-1)) {
				input_num [num] = 0;
			} else {
				input_num[num]++;
			}
			ToggleElement (num);
			if (autocheck) {
				ToggleCheck();
			}
		}
	}

	void ToggleElement(int num) {
		if (mode == Mode.Sprite) {
			input_objs [num].GetComponent<SpriteController> ().ChangeNum (input_num [num]);
		} else if (mode == Mode.Color) {
			// The state indexes change_color or change_transform directly, so those arrays need
			// input_max entries.
			input_objs [num].GetComponent<SpriteRenderer> ().color = change_color[input_num[num]];
		} else if (mode == Mode.Position) {
			input_objs [num].transform.localPosition = change_transform[input_num[num]];
		} else if (mode == Mode.Rotation) {
			input_objs [num].transform.localEulerAngles = change_transform[input_num[num]];
		}
	}

	public void TenkeyReset() {
		// Values and visuals go back to the first state.
		for (int i = 0; i < input_num.Length; i++) {
			input_num [i] = 0;
		}
		for (int i = 0; i < input_objs.Length; i++) {
			if (mode == Mode.Sprite) {
				input_objs [i].GetComponent<SpriteController> ().ChangeNum (0);
			} else if (mode == Mode.Color) {
				input_objs [i].GetComponent<SpriteRenderer> ().color = change_color [0];
			} else if (mode == Mode.Position) {
				input_objs [i].transform.localPosition = change_transform [0];
			} else if (mode == Mode.Rotation) {
				input_objs [i].transform.localEulerAngles = change_transform [0];
			}
		}
	}

	public void ToggleCheck() {
		string ans = string.Empty;
		for (int i = 0; i < input_num.Length; i++) {
			// Each state is appended as decimal digits; for example, states {1,0,2} give "102".
			ans += input_num[i];
		}
		if (ans == answer_text) {
			for (int i = 0; i < input_objs.Length; i++) {
				input_objs[i].GetComponent<Collider>().enabled = false;
			}
			clear.Invoke ();
		}
	}
}
