/*
 * Drives a transform along a waypoint list at a caller-given speed, and can back it up to an
 * earlier checkpoint id. Each update first checks whether the current leg is done, then moves
 * along the transform's facing. A leg counts as done by elapsed time, distance over speed, not by
 * position; the transform then turns to the next waypoint and the model takes that waypoint's
 * rotation. Init must come before SetRoadPoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotationPathScript {

	protected List<Vector3> m_lstRoadPoints;

	protected bool m_UseRoadPoint;

	protected float m_RoadPointDis;

	protected int m_CurRoadPointID;

	protected int m_PointCount;

	protected float m_CurRoadPointTime;

	protected Vector3 targetPos;

	protected float m_RoadPointTime;

	
	protected List<Quaternion> m_lstRoadQuaternion;

	protected Vector3 targetOffV3 = new Vector3();

	protected RotationPathState pPathState;

	private Transform pTransform;
	private Transform pModelTf;

	/// <summary>
	/// Ascending waypoint ids that playback may return to; the search in Path_Playback relies on
	/// that order.
	/// </summary>
	List<int> RevivePoint = new List<int>();

	int curPID = 0;

	int backInitID = 10;

	/// <summary>
	/// Gates playback stepping; m_UseRoadPoint still gates movement.
	/// </summary>
	private bool m_UseRoadPointRotation = false;
	


	public RotationPathScript()
	{
		List<int> _pids = new List<int> ();
		_pids.Add(2);
		_pids.Add(22);
		_pids.Add(50);
		_pids.Add(82);
		_pids.Add(113);
		_pids.Add(145);
		_pids.Add(180);
		_pids.Add(211);
		_pids.Add(245);
		_pids.Add(284);
		_pids.Add(325);
		_pids.Add(365);
		_pids.Add(407);
		_pids.Add(452);
		_pids.Add(496);
		_pids.Add(544);
		_pids.Add(592);
		_pids.Add(640);
		_pids.Add(691);
		_pids.Add(744);
		_pids.Add(796);
		_pids.Add(852);
		_pids.Add(908);
		_pids.Add(965);
		RevivePoint = _pids;
		backInitID = RevivePoint[0];
	}

	public void Init(Transform ThisTransform, Transform ThisModeTf)
	{
		m_lstRoadPoints = new List<Vector3>();
		m_UseRoadPoint = false;
		m_RoadPointDis = 0;
		m_CurRoadPointID = 0;
		m_PointCount = 0;
		m_CurRoadPointTime = 0;
		
		m_lstRoadQuaternion = new List<Quaternion>();

		pTransform = ThisTransform;
		pModelTf = ThisModeTf;
	}

	public void SetPathState(RotationPathState pState)
	{
		pPathState = pState;
	}


	//****************PathMove Start***************
	public void ScriptStateUpdate(float value)
	{
		RoadPointLogic(value);
		Move(value);
	}

	public void Move(float value)
	{
		if (m_UseRoadPoint)
		{
			// Step length is value times frame time along the facing, so value is units per
			// second.
			targetOffV3 = pTransform.rotation * Vector3.forward * value * Time.deltaTime;

			pTransform.position += targetOffV3;
		}
	}
	//****************PathMove End***************

	public void SetRoadPoint(List<Vector3> _roadPoint, List<Quaternion> _roadQua)
	{
		StartRoadPoint(_roadPoint, _roadQua);
	}

	//****************road Start***************
	void StartRoadPoint(List<Vector3> _roadPoint, List<Quaternion> _roadQua)
	{
		m_lstRoadQuaternion = _roadQua;
		m_lstRoadPoints = _roadPoint;
		m_PointCount = m_lstRoadPoints.Count;
		// Point 0 is the start, so the first target is index 1; the list needs at least two
		// points.
		m_CurRoadPointID = 1;
		
		m_CurRoadPointTime = 0;
		pTransform.position = m_lstRoadPoints[0];
		m_RoadPointDis = Vector3.Distance(m_lstRoadPoints[m_CurRoadPointID], pTransform.position);
		pTransform.rotation = Quaternion.LookRotation(m_lstRoadPoints[m_CurRoadPointID] - pTransform.position);
		
		m_UseRoadPoint = true;
	}
	
	void EndRoadPoint()
	{
		m_UseRoadPoint = false;
		// Reusing the same lists restarts from point 0, so the forward route loops.
		StartRoadPoint(m_lstRoadPoints, m_lstRoadQuaternion);
	}
	
	void RoadPointLogic(float value)
	{
		if (m_UseRoadPoint)
		{
			// Expected time for this leg; a 10-unit leg at value 5 takes 2 seconds, and the
			// waypoint counts as reached at 1.97.
			m_RoadPointTime = m_RoadPointDis / value;
			m_CurRoadPointTime += Time.deltaTime;
			if (m_CurRoadPointTime >= (m_RoadPointTime-0.03))
			{
				m_CurRoadPointTime = 0;
				m_CurRoadPointID++;
				if (m_CurRoadPointID >= m_PointCount)
				{
					EndRoadPoint();
				}
				else
				{
					// Measured from the actual position, so any over- or undershoot on the last
					// leg is absorbed.
					m_RoadPointDis = Vector3.Distance(m_lstRoadPoints[m_CurRoadPointID], pTransform.position);
					
					targetPos = m_lstRoadPoints[m_CurRoadPointID];
					pTransform.rotation = Quaternion.LookRotation(targetPos - pTransform.position);
					// The rotation list must have an entry for each point index reached.
					pModelTf.rotation = m_lstRoadQuaternion[m_CurRoadPointID];
				}
			}
		}
	}
	//****************road End ***************

	//****************playback ***************
	public void ScriptStateUpdate_Playback(float value)
	{
		RoadPointLogic_Playback(value);
		Move(value);
	}

	/// <summary>
	/// Picks the last revive point at or below the current waypoint and starts stepping backwards
	/// to it; if the current id is above every entry, the last revive point is used, and if it is
	/// below every entry, the current waypoint.
	/// </summary>
	public void Path_Playback()
	{
		backInitID = RevivePoint[RevivePoint.Count - 1];
		for(int i=0;i<RevivePoint.Count;i++)
		{
			if(m_CurRoadPointID < RevivePoint[i])
			{
				backInitID = i > 0 ? RevivePoint[i - 1] : m_CurRoadPointID;
				break;
			}
		}

		// Example: at id 100 the search stops at 113 and picks 82, so curPID is 81; playback turns
		// toward 99 down to 82 and ends when the id drops to 81.
		curPID = backInitID - 1;

		// The first backward leg is timed to the current waypoint without turning.
		m_RoadPointDis = Vector3.Distance(m_lstRoadPoints[m_CurRoadPointID], pTransform.position);
		m_CurRoadPointTime = 0;

		m_UseRoadPointRotation = true;
	}

	public void RoadPointLogic_Playback(float value)
	{
		if (m_UseRoadPointRotation)
		{
			m_RoadPointTime = m_RoadPointDis / value;
			m_CurRoadPointTime += Time.deltaTime;
			if (m_CurRoadPointTime >= (m_RoadPointTime-0.03))
			{
				m_CurRoadPointTime = 0;
				m_CurRoadPointID--;
				// Stops on the step that lands one below the revive id.
				if (m_CurRoadPointID == curPID)
				{
					EndRoadPoint_Playback();
				}
				else
				{
					m_RoadPointDis = Vector3.Distance(m_lstRoadPoints[m_CurRoadPointID], pTransform.position);
					
					targetPos = m_lstRoadPoints[m_CurRoadPointID];
					pTransform.rotation = Quaternion.LookRotation(targetPos - pTransform.position);
					pModelTf.rotation = m_lstRoadQuaternion[m_CurRoadPointID];
				}
			}
		}
	}
	//****************playback ***************

	void EndRoadPoint_Playback()
	{
		m_UseRoadPointRotation = false;

		// Steps back to the revive id and faces it, so the next forward update resumes from there.
		m_CurRoadPointID++;
		targetPos = m_lstRoadPoints[m_CurRoadPointID];
		pTransform.rotation = Quaternion.LookRotation(targetPos - pTransform.position);
		m_RoadPointDis = Vector3.Distance(targetPos, pTransform.position);

		// Without a path state, playback ends without notice.
		if(pPathState != null)
		{
			pPathState.PathFinish();
		}

	}
}
