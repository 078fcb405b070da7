/*
 * Base behaviour for track items. Init records the item's starting transform and BaseData.
 * UpdateSectionState, called with a deltaTime and a reference position, starts the animation once
 * that position comes within PropStartDis. After starting, it recycles the item when no ground
 * lies below it and forwards to UpdateState when UseStepTime is set. An inactive item counts time
 * up to MaxScheduledTime, then restores its saved transform and data and reactivates.
 * RecycleParent decides, from UseScheduledReset and TriggerMul, whether the item is recycled,
 * hidden or left alone.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (AniBase))]
public class ItemBase : BaseBase {
	
	protected bool PropStartTrigger;
	
	public bool ClearOut = true;
	
	public bool HitAwayInvincible;

	public float HitAwayDis;
	
	protected bool HitAwayState;
	
	protected bool BeginMoveFlag;
	
	protected float V3DISTANCE;
	
	protected float ITEMTIME;
	
	protected int PropSection;
	
	protected string ColliderNode = "Collider";
	
	protected string ColliderHeadNode = "ColliderHead";
	
	protected string ColliderPoleNode = "Pole";
	
	protected string ColliderReversePoleNode = "ReversePole";
	
	protected string ColliderThirdStatePoleNode = "ThirdStatePole";
	
	protected List<Transform> ColliderList;
	
	private Vector3 _offset = new Vector3(0, 10, 0);
	
	private float Ray_Check_Distance = 100f;

	public PropType type;
	
	public int typeData;
	
	[HideInInspector]
	public AniBase aniBase;
	
	private bool UseGroundFlag;
	
	/// <summary>
	/// Must run before UpdateSectionState: it fetches aniBase and saves the original position,
	/// rotation, scale and BaseData that the scheduled reset restores.
	/// </summary>
	public virtual void Init()
	{
		PropStartTrigger = true;
		aniBase = GetComponent<AniBase>();
		aniBase.Init();
		ITEMTIME = aniBase.GetFixedTime();
		BeginMoveFlag = false;
		UseGroundFlag = false;
		CurScheduledTime = 0;
		
		HitAwayState = false;

		int newData;
		// A non-numeric BaseData leaves the animation data as it was. For example, "3" resets it
		// to 3, while "abc" skips the reset.
		if (int.TryParse(BaseData, out newData))
		{
			aniBase.ResetBaseData(newData);
		}
		OrgBaseData = BaseData;
		OrgV3Pos = transform.position;
		OrgV3Rot = transform.eulerAngles;
		OrgV3Scale = transform.localScale;
	}
	
	public virtual void Init_Mode(bool _useScheduled)
	{
		UseScheduledReset = _useScheduled;
	}
	
	public virtual void UpdateSectionState(float deltaTime, Vector3 pos, int state, int section)
	{
		// Measured on every call, even while inactive; derived UpdateState overrides read it.
		V3DISTANCE = Vector3.Distance(transform.position, pos);
		
		if (transform.gameObject.activeSelf)
		{
			// PropStartTrigger lets the start fire only once per activation. For example, with
			// PropStartDis 60, the first call at distance 59.9 starts the animation and records
			// the section.
			if (PropStartTrigger && V3DISTANCE < PropStartDis)
			{
				PropStartTrigger = false;
				BeginMoveFlag = true;
				aniBase.StartAni();
				PropSection = section;
			}
			
			if(BeginMoveFlag)
			{
				// Checked on every update after starting, so an item with no ground below it is
				// recycled at any later point.
				RecoveryFromTheGround();
			}
		
			if (UseStepTime && BeginMoveFlag)
			{
				UpdateState (deltaTime, pos, state, section);
			}
		}
		else
		{
			// The reset is timed with Time.deltaTime, not the deltaTime argument.
			CurScheduledTime += Time.deltaTime;
			
			// With MaxScheduledTime at 5, a hidden item returns to its saved place after 5 seconds
			// of accumulated calls.
			if (CurScheduledTime >= MaxScheduledTime)
			{
				CurScheduledTime = 0;
				
				int newData;
				if (int.TryParse(OrgBaseData, out newData))
				{
					aniBase.ResetBaseData(newData);
				}
				
				transform.position = OrgV3Pos;
				transform.eulerAngles = OrgV3Rot;
				transform.localScale = OrgV3Scale;
				
				transform.gameObject.SetActive(true);
				PropStartTrigger = true;
				BeginMoveFlag = false;
			}
		}
	}
	
	public void SetGroundFlag()
	{
		UseGroundFlag = true;
	}
	
	/// <summary>
	/// Casts 10 units above the item straight down for 100 units on the ground layer; with nothing below,
	/// the item is recycled.
	/// </summary>
	protected virtual void RecoveryFromTheGround()
    {
		RaycastHit[] hitRs = Physics.RaycastAll(transform.position + _offset, Vector3.down, Ray_Check_Distance, 1 << (int)Layers.RayGround);
        
		// Any hit counts as ground; the loop only tests whether the hit array is empty.
		bool nothingBelow = true;
		foreach (RaycastHit hitR in hitRs)
		{
			nothingBelow = false;
			break;
		}
		
		if(nothingBelow)
		{
			SceneSectionManager.Instance.PropRecycle(this.gameObject);
		}
    }
	
	protected virtual void UpdateState (float deltaTime, Vector3 pos, int state, int section)
	{
		
	}
	
	protected void AddTransform(ref List<Transform> listTransform, string transformName)
    {
		// Searches only under the first child, so the item needs one. A node that is found is
		// activated before it is collected.
		Transform tf = transform.GetChild(0).Find(transformName);
		if (tf != null)
		{
			tf.gameObject.SetActive(true);
			listTransform.Add(tf);
		}
    }
	
	/// <summary>
	/// Initialises every BaseCollider under each listed node, nested ones included, with the item's
	/// BaseData.
	/// </summary>
	protected void InitBaseCollider(List<Transform> listTF, PropType pType, int typeData = 0)
	{
		ColliderList = listTF;
		foreach(Transform obj in listTF)
		{
			BaseCollider[] bc = obj.GetComponentsInChildren<BaseCollider>();
			if (bc != null && bc.Length > 0)
			{
				foreach(BaseCollider item in bc)
				{
					item.Init(pType, typeData, BaseData, 0);
				}
			}
		}
	}
	
	protected void SetColliderTransform(string transformName, bool state)
	{
		Transform tf = transform.GetChild(0).Find(transformName);
		if (tf != null)
		{
			tf.gameObject.SetActive(state);
		}
	}
	
	protected void HideAllColliderTransform()
    {
		if (ColliderList != null)
		{
			foreach (Transform item in ColliderList)
			{
				item.gameObject.SetActive(false);
			}
		}
    }
	
	public virtual void SetRoadPoint(List<Vector3> _roadPoint)
	{
		aniBase.SetRoadPoint(_roadPoint);
	}

	public virtual void SetFlightState(bool flag)
	{
		aniBase.SetFlightState(flag);
	}

	public virtual void FlyRecycleParent()
	{
		aniBase.FlyRecycleParent();
	}
	
	/// <summary>
	/// Without scheduled reset or TriggerMul, the item goes back to SceneSectionManager. With
	/// scheduled reset it is only hidden, so UpdateSectionState can restore it later. With
	/// TriggerMul it stays as it is.
	/// </summary>
	public virtual void RecycleParent()
	{
		if (!UseScheduledReset && !TriggerMul)
		{
			SceneSectionManager.Instance.PropRecycle(this.gameObject);
			
		}
		else if (UseScheduledReset && !TriggerMul)
		{
			this.gameObject.SetActive(false);
		}
		else if (TriggerMul)
		{
			return;
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
}
