/*
 * Snaps the first target whose name matches onto this object's local position, with its collider
 * disabled during the move.
 */
using UnityEngine;

public class DragMagnet : MonoBehaviour {
	public GameObject[] targets;

	public void OnMagnet(string name) {
		for (int t = 0; t < targets.Length; t++) {
			if (targets[t].transform.name == name) {
				Debug.Log("aaaaaaa");
				targets[t].transform.GetComponent<Collider>().enabled = false;
				targets[t].transform.localPosition = transform.localPosition;
				targets[t].transform.GetComponent<Collider>().enabled = true;
				break;
			}
		}
	}
}
