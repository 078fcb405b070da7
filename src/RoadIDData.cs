// A road of the editor data (Data/Json/RoadID, keyed by road id): its view under Prefabs/Road, its length along z and the road after it.
public class RoadIDData
{
	public string Prefab;
	public float Length;
	public string NextRoad;
}
