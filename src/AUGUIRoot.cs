using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// These three components make this object a uGUI canvas root, and Unity adds any that are missing.
/// </summary>
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasScaler))]
[RequireComponent(typeof(GraphicRaycaster))]
public class AUGUIRoot : MonoBehaviour {

	List<uGUIRect> ugui_children;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
