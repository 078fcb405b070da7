// A collider node of a track item: keeps the kind, data and section its item gave it, for what the runner touches.
using UnityEngine;

public class BaseCollider : MonoBehaviour
{
	public PropType pType;
	public int pTypeData;
	public string pBaseData;
	public int pSection;

	public void Init(PropType type, int typeData, string baseData, int section)
	{
		pType = type;
		pTypeData = typeData;
		pBaseData = baseData;
		pSection = section;
	}

	public void SetColliderState(bool flag)
	{
		gameObject.SetActive(flag);
	}
}
