/*
 * Compares typed text against any of several accepted answers after trimming trailing newlines,
 * ASCII spaces and full-width spaces. It fires clear on the first match and faild otherwise, and
 * fires nothing while no text has been entered.
 */
using UnityEngine;

public class Gimmic_Keyboard : MonoBehaviour {

	public UILabel input_label;
	string input_text;
	public string[] answer_text;

	[SerializeField] UnityEngine.Events.UnityEvent clear;
	[SerializeField] UnityEngine.Events.UnityEvent faild;

	public void InitInput() {
		input_label.text = string.Empty;
	}
	public void TextInput(string text) {
		if (text != null) {
			input_text = text.TrimEnd ('\n', ' ', '　');
		}
	}

	public void TextCheck() {
		if (input_text != null) {
			input_text = input_text.TrimEnd ('\n', ' ', '　');
			for (int i = 0; i < answer_text.Length; i++) {
				if(input_text == answer_text[i] && clear != null) {
					clear.Invoke ();
					return;
				}
			}
			if (faild != null) faild.Invoke ();
		}
	}
}
