// Loads the game's views and sprites from Resources.
using UnityEngine;

public static class ObjectLoader
{
	// Null when no prefab is at the path.
	public static ResGameObject LoadGameObject(string path)
	{
		GameObject prefab = Resources.Load<GameObject>(path);
		if (prefab == null)
			return null;
		ResGameObject res = new ResGameObject();
		res.pPrefab = prefab;
		res.pGameObject = Object.Instantiate(prefab);
		return res;
	}

	public static Sprite GetSpriteBySpriteHolder(string path)
	{
		return Resources.Load<Sprite>(path);
	}
}
