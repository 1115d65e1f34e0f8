// Stand-in for Unity's UI (UnityEngine.UI): the Image and grid layout that the rank board sets.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1);
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize;
		public Vector2 spacing;
	}
}
