// One waypoint path as PointGroupBase reads it: points "x*y*z|...", actions "a|b|...", its path mark and degree.
public class WayPointIDData
{
	public string Grammar;
	public string GrammarAction;
	public string MarkPath;
	public string MarkDegree;
}
