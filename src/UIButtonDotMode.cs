public enum UIButtonDotMode
{
	Using,
	Get,
}
