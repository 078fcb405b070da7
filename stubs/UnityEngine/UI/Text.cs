// Stands in for Unity's UnityEngine.UI.Text.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}
}
