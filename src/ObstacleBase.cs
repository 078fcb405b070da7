/*
 * Sorts an obstacle's colliders at Init. Head colliders under the first child's Collider node are
 * initialised and hidden, and normal ones are shown. Car colliders under a ColliderCar node are
 * shown and tracked only when BaseData parses to a non-zero number. SetAllColliderState then
 * switches the head colliders through their own SetColliderState and shows or hides the normal
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;

//====================== ObstacleBase ======================
public class ObstacleBase : ItemBase {

	private const string ColliderCar = "ColliderCar";
	
	private List<BaseCollider> HeadCollider;
	
	private List<Transform> NormalCollider;
	
	private bool ColliderState;
	
	private string ColliderName = "Collider";
	
	private string ColliderHead = "ColliderHead";
	
	public override void Init()
	{
		base.Init();
		InitCollider();
	}

	protected override void UpdateState (float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateState (deltaTime, pos, state, section);
	}
	
	private void InitCollider()
	{
		ColliderState = false;
		
		NormalCollider = new List<Transform>();
		HeadCollider = new List<BaseCollider>();

		Transform trans = transform.GetChild(0).Find(ColliderNode);
		if(trans != null)
		{
			int count = transform.GetChild(0).Find(ColliderNode).childCount;
			for (int i = 0; i < count; i++)
			{
				if(trans.GetChild(i).name.Equals(ColliderHead))
				{
					Transform tf = trans.GetChild(i);
					// The head collider is active while Init runs and is left inactive afterward.
					tf.gameObject.SetActive(true);
					BaseCollider headCol = tf.GetComponent<BaseCollider>();
					headCol.Init(type, 0, "0", 0);
					tf.gameObject.SetActive(false);
					HeadCollider.Add(headCol);
				}
			}
			// A second pass over the same children collects the children whose name matches
			// ColliderName.
			for (int i = 0; i < count; i++)
			{
				if(trans.GetChild(i).name.Equals(ColliderName))
				{
					trans.GetChild(i).gameObject.SetActive(true);
					NormalCollider.Add(trans.GetChild(i));
				}
			}
		}
		
		Transform carTrans = transform.GetChild(0).Find(ColliderCar);
		if(carTrans != null)
		{
			int carCount = carTrans.childCount;
			for (int i = 0; i < carCount; i++)
			{
				Transform tf = carTrans.GetChild(i);
				if(tf.name.Equals(ColliderCar))
				{
					BaseCollider carCol = tf.GetComponent<BaseCollider>();
					// int.Parse throws on non-numeric BaseData, unlike the TryParse in
					// ItemBase.Init. A value of "0" hides the car collider and keeps it out of
					// NormalCollider.
					carCol.gameObject.SetActive(int.Parse(BaseData) != 0);
					if(carCol.gameObject.activeSelf)
					{
						NormalCollider.Add(carCol.transform);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Normal colliders receive the opposite of flag, so passing true hides them while the head
	/// colliders get true.
	/// </summary>
	private void SetColliderState(bool flag)
	{
		if (HeadCollider != null && HeadCollider.Count > 0)
		{
			foreach (BaseCollider item in HeadCollider)
			{
				item.SetColliderState(flag);	
			}
		}

		if (NormalCollider != null && NormalCollider.Count > 0)
		{
			foreach (Transform item in NormalCollider)
			{
				item.gameObject.SetActive(!flag);
			}
		}
	}
	
	/// <summary>
	/// Normal colliders follow flag directly here, so passing true enables both groups.
	/// </summary>
	protected void SetAllColliderState(bool flag)
	{
		if (HeadCollider != null && HeadCollider.Count > 0)
		{
			foreach (BaseCollider item in HeadCollider)
			{
				item.SetColliderState(flag);	
			}
		}
		
		if (NormalCollider != null && NormalCollider.Count > 0)
		{
			foreach (Transform item in NormalCollider)
			{
				item.gameObject.SetActive(flag);
			}
		}
	}
}
