// The editor data readers: each JSON TextAsset under Data/Json/ is one object of records keyed by id; a missing file loads empty.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public static class GameEditorData
{
	static JsonSerializerOptions mOptions = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

	static Dictionary<string, T> Load<T>(string path)
	{
		TextAsset text = Resources.Load<TextAsset>(path);
		return text == null ? new Dictionary<string, T>() : JsonSerializer.Deserialize<Dictionary<string, T>>(text.text, mOptions);
	}

	public static Dictionary<string, LevelIDData> LoadJson_LevelID() { return Load<LevelIDData>("Data/Json/LevelID"); }
	public static Dictionary<string, RoadIDData> LoadJson_RoadID(string path) { return Load<RoadIDData>(path); }
	public static Dictionary<string, UnitInfoDetail> LoadJson_UnitRoad(string path) { return Load<UnitInfoDetail>(path); }
	public static Dictionary<string, UnitPathData> LoadJson_UnitPath() { return Load<UnitPathData>("Data/Json/UnitPath"); }
	public static Dictionary<string, TaskIDData> LoadJson_TaskID() { return Load<TaskIDData>("Data/Json/TaskID"); }
	public static Dictionary<string, WayPointIDData> LoadJson_WayPointID() { return Load<WayPointIDData>("Data/Json/WayPointID"); }
	public static Dictionary<string, WayPointIDGroupData> LoadJson_WayPointIDGroup() { return Load<WayPointIDGroupData>("Data/Json/WayPointIDGroup"); }
	public static Dictionary<string, RotationIDData> LoadJson_RotationID() { return Load<RotationIDData>("Data/Json/RotationID"); }

	// Each road's chain: the roads that follow it through NextRoad, in order, up to an unknown id or a loop.
	public static Dictionary<string, List<string>> LoadJson_RoadChain(Dictionary<string, RoadIDData> roads)
	{
		Dictionary<string, List<string>> chains = new Dictionary<string, List<string>>();
		foreach (KeyValuePair<string, RoadIDData> pair in roads)
		{
			List<string> chain = new List<string>();
			string next = pair.Value.NextRoad;
			while (next != null && next != pair.Key && roads.ContainsKey(next) && !chain.Contains(next))
			{
				chain.Add(next);
				next = roads[next].NextRoad;
			}
			chains.Add(pair.Key, chain);
		}
		return chains;
	}

	public static Dictionary<int, List<Vector3>> LoadJson_RotationIDV3(Dictionary<string, RotationIDData> paths)
	{
		Dictionary<int, List<Vector3>> result = new Dictionary<int, List<Vector3>>();
		foreach (KeyValuePair<string, RotationIDData> pair in paths)
		{
			result.Add(int.Parse(pair.Key), StrToV3List(pair.Value.RoadPoints));
		}
		return result;
	}

	// The rotation at each point: facing the next point (the last keeps the heading before it), its up pointing away from the point's normal point.
	public static Dictionary<int, List<Quaternion>> LoadJson_RotationIDNormalV3(Dictionary<string, RotationIDData> paths)
	{
		Dictionary<int, List<Quaternion>> result = new Dictionary<int, List<Quaternion>>();
		foreach (KeyValuePair<string, RotationIDData> pair in paths)
		{
			List<Vector3> road = StrToV3List(pair.Value.RoadPoints);
			List<Vector3> normal = StrToV3List(pair.Value.NormalPoints);
			List<Quaternion> rots = new List<Quaternion>();
			for (int i = 0; i < road.Count; i++)
			{
				int from = i < road.Count - 1 ? i : i - 1;
				rots.Add(Quaternion.LookRotation(road[from + 1] - road[from], road[i] - normal[i]));
			}
			result.Add(int.Parse(pair.Key), rots);
		}
		return result;
	}

	// "x*y*z" as the editor writes a point.
	public static Vector3 StrToV3(string str)
	{
		string[] p = str.Split('*');
		return new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
	}

	static List<Vector3> StrToV3List(string str)
	{
		List<Vector3> list = new List<Vector3>();
		foreach (string point in str.Split('|'))
		{
			list.Add(StrToV3(point));
		}
		return list;
	}
}
