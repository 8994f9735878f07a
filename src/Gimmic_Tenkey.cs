/*
 * Handles a numeric keypad puzzle. Digit presses append to input_text up to input_max and light
 * that many display sprites; code 100 checks the entry and 101 resets it. With autocheck, the
 * check runs when the last digit arrives, and a wrong code is cleared before faild fires.
 */
using UnityEngine;

public class Gimmic_Tenkey : MonoBehaviour {
	public GameObject[] tenkey_obj;
	public GameObject[] display_num;

	public string input_text { get; set; }
	public int input_cnt { get; set; }

	public string	answer_text;
	public int	input_max;
	public bool	autocheck;

	[SerializeField] UnityEngine.Events.UnityEvent clear;
	[SerializeField] UnityEngine.Events.UnityEvent faild;

	public void TenkeyInput(int num) {

		if (num == 100) {
			// enter
			TenkeyCheck ();
		} else if (num == 101) {
			// reset
			TenkeyReset ();
		} else {
			if (input_cnt < input_max) {
				input_cnt++;
				input_text += num;
				NumberDisplay ();
			}
			if (autocheck) {
				if (input_cnt == input_max) {
					TenkeyCheck();
				}
			}

		}
	}

	public void TenkeyReset() {
		input_cnt = 0;
		input_text = string.Empty;
		for (int i = 0; i < display_num.Length; i++) {
			display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
		}
	}
	public void TenkeyCheck() {
		if (input_text == answer_text) {
			clear.Invoke ();
		} else {
			if (autocheck) TenkeyReset();
			faild.Invoke ();
		}
	}

	void NumberDisplay() {
		if (display_num.Length == 0) {
			return;
		}
		for (int i = 0; i < display_num.Length; i++) {
			display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
		}
		// Lights the first input_cnt sprites, one per entered digit, so display_num needs at least
		// input_max entries.
		for (int i = 0; i < input_cnt; i++) {
			display_num [i].GetComponent<SpriteRenderer> ().enabled = true;
		}
	}
}
