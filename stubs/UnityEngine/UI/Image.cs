// Stands in for Unity's UnityEngine.UI.Image (nothing is drawn; the host prints sprite and fill).
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		Sprite mOverrideSprite;
		float mFillAmount = 1f;

		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return mOverrideSprite != null ? mOverrideSprite : sprite; } set { mOverrideSprite = value; } }
		public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
		public override void SetNativeSize() { }
	}
}
