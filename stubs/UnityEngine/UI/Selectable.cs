// Stands in for Unity's UnityEngine.UI.Selectable and InputField (the host's `type` command sets text).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}
}
