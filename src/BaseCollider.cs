// A collider node of a track item: its item initialises it and switches it on and off; nothing reads what Init is given.
using UnityEngine;

public class BaseCollider : MonoBehaviour
{
	public void Init(PropType type, int typeData, string baseData, int section)
	{
	}

	public void SetColliderState(bool flag)
	{
		gameObject.SetActive(flag);
	}
}
