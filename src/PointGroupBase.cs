/*
 * Reads the waypoint group stored under BaseData in CfgCollectorManager and turns each entry into
 * a PointClass using PointBase's parsers.
 */
using UnityEngine;
using System.Collections.Generic;

//====================== PointGroupBase ======================
public class PointGroupBase : PointBase {

	public List<PointClass> GetPointList_Group()
	{
		List<PointClass> tmpList = new List<PointClass>();
		// Returns null when no group exists for BaseData.
		if (CfgCollectorManager.Instance.pWayPointIDGroupEditor.ContainsKey(BaseData))
		{
			WayPointIDGroupData tmpGroupData = CfgCollectorManager.Instance.pWayPointIDGroupEditor[BaseData];
			foreach (WayPointIDData tmpData in tmpGroupData.Data)
			{
				PointClass tmpClass = new PointClass();
				tmpClass.ListV3 = StrToV3(tmpData.Grammar);
				tmpClass.ListAction = StrToAction(tmpData.GrammarAction);
				tmpClass.MarkPath = int.Parse(tmpData.MarkPath);
				tmpClass.MarkDegree = float.Parse(tmpData.MarkDegree);
				tmpList.Add(tmpClass);
			}
			return tmpList;
		}
		return null;
	}

	/// <summary>
	/// Indexes the group without checking the key first, then returns the path whose first point is
	/// nearest to pos.
	/// </summary>
	public List<Vector3> GetPointList_Class(Vector3 pos)
	{
		List<PointClass> tmpList = new List<PointClass>();
		
		WayPointIDGroupData tmpGroupData = CfgCollectorManager.Instance.pWayPointIDGroupEditor[BaseData];
		foreach (WayPointIDData tmpData in tmpGroupData.Data)
		{
			PointClass tmpClass = new PointClass();
			tmpClass.ListV3 = StrToV3(tmpData.Grammar);
			tmpClass.ListAction = StrToAction(tmpData.GrammarAction);
			tmpClass.MarkPath = int.Parse(tmpData.MarkPath);
			tmpClass.MarkDegree = float.Parse(tmpData.MarkDegree);
			tmpList.Add(tmpClass);
		}
		
		int index = 0;
		// Only paths starting closer than 100 units can replace the default. If none does, index
		// stays 0; for example, paths starting 150 and 120 away still yield path 0.
		float minDis = 100;
		for (int i = 0; i < tmpList.Count; i++)
		{
			float dis = Vector3.Distance(tmpList[i].ListV3[0], pos);
			if (Mathf.Abs(dis) < minDis)
			{
				index = i;
				minDis = dis;
			}
		}
		
		// Guards an empty group, which returns null.
		if (tmpList.Count > index)
		{
			return tmpList[index].ListV3;
		}
		return null;
	}
}
