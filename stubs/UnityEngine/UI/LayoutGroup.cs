// Stands in for Unity's UnityEngine.UI.LayoutGroup, GridLayoutGroup and ScrollRect (no layout is computed).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
	}

	public class ScrollRect : UIBehaviour
	{
	}
}
