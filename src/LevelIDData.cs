// A level of the editor data (Data/Json/LevelID, keyed by level id): its first road; the road chain gives the rest.
public class LevelIDData
{
	public string RoadID;
}
