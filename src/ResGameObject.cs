// The game's loaded prefab handle: the prefab and one instance of it.
using UnityEngine;

public class ResGameObject : ResObject
{
	public GameObject pPrefab;
	public GameObject pGameObject;

	public void ReleaseGameObject()
	{
		if (pGameObject != null)
			Object.Destroy(pGameObject);
		pGameObject = null;
	}

	public override void Destroy()
	{
		ReleaseGameObject();
		pPrefab = null;
	}
}
