/*
 * Checks a drag-and-drop puzzle. After a release, each slot that reports an object name has that
 * object snapped onto it by its DragMagnet and appends its slot index. The concatenated indices
 * are compared with answer_text to fire clear or faild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Gimmic_DragObject : MonoBehaviour {
	public GameObject[] set_space;
	public GameObject[] drag_obj;
	string	input_text;
	public	string	answer_text;
	public	bool	autocheck;

	[SerializeField] UnityEngine.Events.UnityEvent clear;
	[SerializeField] UnityEngine.Events.UnityEvent faild;

	//オブジェクト処理
	public void Event_ObjectPress(GameObject obj)
	{
		for (int i = 0; i < set_space.Length; i++) {
			set_space[i].GetComponent<Collider>().enabled = true;
		}
	}
	//オブジェクト処理
	public void Event_ObjectRelease()
	{
		StartCoroutine(Event_SetEgg());
	}

	IEnumerator Event_SetEgg()
	{
		// Waits one frame before reading the slots' object_name values.
		yield return null;

		input_text = string.Empty;
		for (int i = 0; i < set_space.Length; i++) {
			string name = set_space[i].GetComponent<UnityPhysicsTrigger>().object_name;
			if(name == string.Empty) {
				set_space[i].GetComponent<Collider>().enabled = true;
				continue;
			}
			set_space[i].GetComponent<Collider>().enabled = false;
			set_space[i].GetComponent<DragMagnet>().OnMagnet(name);
			// A filled slot's collider stays disabled unless OnMagnet re-enabled it, so its index
			// is appended; for example, filled slots 0 and 2 give "02".
			if(!set_space[i].GetComponent<Collider>().enabled) {
				input_text += i;
			}
		}

		if (autocheck) {
			InputCheck();
		}
	}

	public void InputCheck()
	{
		if (input_text == answer_text) {
			clear.Invoke ();
		} else {
			faild.Invoke ();
		}
	}
}
