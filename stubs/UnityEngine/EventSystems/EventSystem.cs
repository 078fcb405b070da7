// Stands in for Unity's UnityEngine.EventSystems.EventSystem (current may be null: no input module runs).
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
	}
}
