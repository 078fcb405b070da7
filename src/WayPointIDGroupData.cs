// A group of waypoint paths (Data/Json/WayPointIDGroup, keyed by the BaseData of a PointGroupBase).
using System.Collections.Generic;

public class WayPointIDGroupData
{
	public List<WayPointIDData> Data;
}
