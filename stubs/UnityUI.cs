// Stand-in for Unity's uGUI (UnityEngine.UI): the components the game's scripts add or colour.
namespace UnityEngine.UI
{
	public class CanvasScaler : Behaviour { }
	public class GraphicRaycaster : Behaviour { }

	public class Image : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
