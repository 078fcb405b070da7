// UIButtonDot's background: Get yellow, Using blue.
public enum UIButtonDotMode
{
	Using,
	Get,
}
