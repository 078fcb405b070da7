using UnityEngine;

// The race's sky: the component of the SkyBoxPlane view, kept across scenes, showing one of CfgCollectorManager's sky maps.
public class SkyBoxLogic : MonoBehaviour
{
	public static SkyBoxLogic Instance;

	int mCurId;
	Object mSkyMap;

	public void InitSkyBox()
	{
		CfgCollectorManager.Instance.InitSkyMapData();
		gameObject.SetActive(true);
		SetSkyMap_Begin(0);
	}

	public int GetCurIdSkyMap()
	{
		return mCurId;
	}

	public void SetSkyMap_Begin(int _id)
	{
		mCurId = _id;
		CfgCollectorManager.Instance.pSkyMapData.TryGetValue(_id, out mSkyMap);
	}

	// Hidden between races; the next InitSkyBox shows it again.
	public void Release()
	{
		gameObject.SetActive(false);
	}
}
