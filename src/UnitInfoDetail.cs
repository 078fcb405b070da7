// A unit of the editor data (Data/Json/UnitRoad, keyed by unit id): the item view under Prefabs/Item placed on a road, its kind, place ("x*y*z" from the road's start) and BaseData.
public class UnitInfoDetail
{
	public string Road;
	public string Prefab;
	public PropType Type;
	public string Pos;
	public string BaseData = "0";
}
