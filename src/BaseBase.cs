/*
 * Keeps an item's tuning switches and its saved starting transform and data, which derived items
 * restore during a scheduled reset.
 */
using UnityEngine;

public class BaseBase : MonoBehaviour {

	protected static float MaxScheduledTime = 5f;

	protected float CurScheduledTime;
	protected Vector3 OrgV3Pos;
	protected Vector3 OrgV3Rot;
	protected Vector3 OrgV3Scale;
	protected string OrgBaseData;

	public string BaseData = "0";
	
	public bool UseStepTime;
	
	public bool TriggerMul;
	
	public bool UseScheduledReset;
	
	public float PropStartDis = 60f;
}
