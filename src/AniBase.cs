// The animation of a track item: once started it moves its item at the speed its BaseData gives, along its road points or its facing, or up while it flies.
using System.Collections.Generic;
using UnityEngine;

public class AniBase : MonoBehaviour
{
	public float FixedTime = 1f;

	float mSpeed;
	bool mIsPlay;
	bool mIsFlight;
	List<Vector3> mRoadPoint;
	int mPointID;

	public void Init()
	{
		mIsPlay = false;
		mIsFlight = false;
		mRoadPoint = null;
	}

	public float GetFixedTime()
	{
		return FixedTime;
	}

	public void ResetBaseData(int data)
	{
		mSpeed = data;
	}

	public void StartAni()
	{
		mIsPlay = true;
	}

	public void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
	{
		if (!mIsPlay)
		{
			return;
		}
		float step = mSpeed * deltaTime;
		if (mIsFlight)
		{
			transform.position += Vector3.up * Mathf.Abs(step);
		}
		else if (mRoadPoint != null && mPointID < mRoadPoint.Count)
		{
			// Goes straight to the next point, on to the one after once it is reached.
			Vector3 off = mRoadPoint[mPointID] - transform.position;
			if (off.magnitude <= Mathf.Abs(step))
			{
				transform.position = mRoadPoint[mPointID++];
			}
			else
			{
				transform.position += off.normalized * Mathf.Abs(step);
			}
		}
		else
		{
			transform.position += transform.rotation * Vector3.forward * step;
		}
	}

	public void SetRoadPoint(List<Vector3> roadPoint)
	{
		mRoadPoint = roadPoint;
		mPointID = 0;
	}

	public void SetFlightState(bool flag)
	{
		mIsFlight = flag;
	}

	// The flight is over: the item goes back by its own recycle rules.
	public void FlyRecycleParent()
	{
		mIsFlight = false;
		GetComponent<ItemBase>().RecycleParent();
	}
}
