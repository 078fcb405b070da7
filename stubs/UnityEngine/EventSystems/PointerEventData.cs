// Stands in for Unity's UnityEngine.EventSystems.BaseEventData and PointerEventData.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		/// <summary>
		/// Ignores eventSystem, which Unity's BaseEventData keeps.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public GameObject pointerPress { get; set; }
		public GameObject pointerEnter { get; set; }
		public Vector2 position { get; set; }
	}
}
