// The gesture DLGuideManager's gesture guide shows on screen.
public enum EGestureType
{
	None,
}
