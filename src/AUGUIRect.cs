using UnityEngine;

/// <summary>
/// ---uGUIのワークを使いやすくするスクリプト----
/// 
/// 指定する対象のRectTransformの指定した位置と同じ位置にこのスクリプト(gameObject)の位置を合わせる機能
/// 
/// </summary>
[ExecuteInEditMode]
public class AUGUIRect : MonoBehaviour {

	//マイアイテムの必須項目RectTransform情報
	private RectObject obj;

	//対象アイテムの選択項目
	[SerializeField]
	public RectTarget Left;
	[SerializeField]
	public RectTarget Right;

	[System.Serializable]
	public class RectTarget
	{
		public RectTransform target;
		public RectTargetPoint point;
		public Vector2 init_anc;
	}

	//選択対象のポイント
	public enum RectTargetPoint {TargetTop, TargetBottom, TargetLeft, TargetRight, }

	private struct RectObject {
		public Vector2 init_anc;
		public Vector2 init_size;
	}

	// Where this object and the target start; Update measures the target's move from here.
	void Start()
	{
		obj.init_anc = GetComponent<RectTransform> ().anchoredPosition;
		obj.init_size = GetComponent<RectTransform> ().sizeDelta;
		if (Left.target != null) {
			Left.init_anc = Left.target.anchoredPosition;
		}
	}

	/// <summary>
	/// Runs in edit mode as well as Play (ExecuteInEditMode), so the layout follows the target
	/// while editing in the Inspector.
	/// </summary>
	void Update() 
	{
		// Only TargetLeft with a target moves this object. margin_x is how far the target has moved
		// left of init_anc, and it is added to both x position and width.
		if (Left.point == RectTargetPoint.TargetLeft && Left.target != null) {

			Debug.Log ("a");
			float margin_x = Left.init_anc.x - Left.target.anchoredPosition.x;
			GetComponent<RectTransform> ().anchoredPosition = new Vector2 (obj.init_anc.x + margin_x, obj.init_anc.y);
			GetComponent<RectTransform> ().sizeDelta = new Vector2 (obj.init_size.x + margin_x, obj.init_size.y);
		} else if (Left.point == RectTargetPoint.TargetRight) {

		}


	}

}
