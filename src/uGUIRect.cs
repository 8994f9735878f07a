/*
 * Measures the horizontal gap between this object's left edge and the right edge of the Left
 * target, both in canvas-local units. Start computes the gap and stores it in mine_param.margin.
 * PictureSize does the same computation from the context menu but only logs it. Both need canvas,
 * mine and Left.target assigned.
 */
using UnityEngine;

/// <summary>
/// ---uGUIのワークを使いやすくするスクリプト----
/// 
/// 指定する対象のRectTransformの指定した位置と同じ位置にこのスクリプト(gameObject)の位置を合わせる機能
/// 
/// </summary>
public class uGUIRect : MonoBehaviour {

	//CanvasにアタッチされているRectTransform情報
	public RectTransform canvas;

	//マイアイテムの必須項目RectTransform情報
	public RectTransform mine;
	public RectObject mine_param;


	//対象アイテムの選択項目(１つ選ぶだけ)
	public RectTarget Top;
	public RectTarget Bottom;
	public RectTarget Left;
	public RectTarget Right;

	[System.Serializable]
	public class RectObject {
		public float margin;
	}

	[System.Serializable]
	public class RectTarget
	{
		public RectTransform target;
		public RectTargetPoint point;
	}

	//選択対象のポイント
	public enum RectTargetPoint {TargetTop, TargetBottom, TargetLeft, TargetRight, }

	[ContextMenu("Size")]
	public void PictureSize()
	{
		float canvas_re_x = canvas.sizeDelta.x;

		//初期値
		float mine_obj_anc_width = mine.anchorMax.x - mine.anchorMin.x;
		// Width is sizeDelta.x plus the canvas width times the anchor span. For example, a canvas
		// 800 wide, anchors 0.25 to 0.75 and sizeDelta.x of -100 give 400 - 100 = 300.
		float mine_obj_size_width = mine.sizeDelta.x + (canvas_re_x * mine_obj_anc_width);

		//初期値
		float targ_obj_anc_width = Left.target.anchorMax.x - Left.target.anchorMin.x;
		float targ_obj_size_width =Left.target.sizeDelta.x + (canvas_re_x * targ_obj_anc_width);

		// The left edge is the centre minus half the width, and the target's right edge is its
		// centre plus half. This treats localPosition as the centre of each rect.
		float mine_point = mine.transform.localPosition.x - (mine_obj_size_width / 2);
		float targ_point = Left.target.transform.localPosition.x + (targ_obj_size_width / 2);

		// Abs keeps the gap positive whichever side the target is on. For example, edges at -50
		// and -80 give 30.
		float margin = Mathf.Abs(mine_point - targ_point);

		Debug.Log ("obj_size = " + mine_obj_size_width);
		Debug.Log ("target_size = " + targ_obj_size_width);
		Debug.Log ("obj_point = " + mine_point);
		Debug.Log ("target_point = " + targ_point);
		Debug.Log ("margin = " + margin);
	}

	void Start() 
	{
		float canvas_re_x = canvas.sizeDelta.x;

		//初期値
		float mine_obj_anc_width = mine.anchorMax.x - mine.anchorMin.x;
		float mine_obj_size_width = mine.sizeDelta.x + (canvas_re_x * mine_obj_anc_width);

		//初期値
		float targ_obj_anc_width = Left.target.anchorMax.x - Left.target.anchorMin.x;
		float targ_obj_size_width =Left.target.sizeDelta.x + (canvas_re_x * targ_obj_anc_width);

		float mine_point = mine.transform.localPosition.x - (mine_obj_size_width / 2);
		float targ_point = Left.target.transform.localPosition.x + (targ_obj_size_width / 2);

		float margin = Mathf.Abs(mine_point - targ_point);

		Debug.Log ("obj_size = " + mine_obj_size_width);
		Debug.Log ("target_size = " + targ_obj_size_width);
		Debug.Log ("obj_point = " + mine_point);
		Debug.Log ("target_point = " + targ_point);
		Debug.Log ("margin = " + margin);

		mine_param.margin = margin;
	}

	void Update() 
	{
	}

}
