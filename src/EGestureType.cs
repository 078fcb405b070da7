/// <summary>
/// The gesture the guide shows on screen.
/// </summary>
public enum EGestureType
{
	None,
	Left,
	Right,
	Up,
	Down,
}
