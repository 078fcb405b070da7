/*
 * Parses configured path strings into world-space points and integer action codes. PointClass
 * holds one parsed path together with its path mark and degree.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointClass
	{
		public List<Vector3> ListV3;
		public List<int> ListAction;
		public int MarkPath;
		public float MarkDegree;
	}

//====================== PointBase ======================
public class PointBase : PropBase {
	
	/// <summary>
	/// Points are separated by '|' and written as "x*y*z". Each point is rotated by the item's
	/// rotation and then offset by its position. For example, "1*0*2" on an unrotated item at
	/// (10,0,0) gives (11,0,2).
	/// </summary>
	protected List<Vector3> StrToV3(string str)
    {
        List<Vector3> listV3 = new List<Vector3>();
        Quaternion roadRot = Quaternion.Euler(transform.eulerAngles);
        string[] tmp = str.Split(new char[] { '|' });
        for (int i = 0; i < tmp.Length; ++i)
        {
            string[] point = tmp[i].Split(new char[] { '*' });
            listV3.Add((roadRot * new Vector3(float.Parse(point[0]), float.Parse(point[1]), float.Parse(point[2]))) + transform.position);
        } 
        return listV3;
    }
	
	protected List<int> StrToAction(string str)
    {
        List<int> listInt = new List<int>();
		// A null string gives an empty list. Each part between '|' must parse as an int.
		if (str != null)
		{
			string[] tmp = str.Split(new char[] { '|' });
	        for (int i = 0; i < tmp.Length; ++i)
	        {
	            listInt.Add(int.Parse(tmp[i]));
	        }
		}
        return listInt;
    }
}
