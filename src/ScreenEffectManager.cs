using UnityEngine;

// Full-screen effects (one-object views Prefabs/Effects/<id>): holds the one showing, which a new one replaces.
public class ScreenEffectManager : SingletonNoMono<ScreenEffectManager>
{
	GameObject mEffect;

	public void CreateScreenEffect(int _id)
	{
		if (mEffect != null)
		{
			Object.Destroy(mEffect);
		}
		GameObject prefab = Resources.Load<GameObject>("Prefabs/Effects/" + _id);
		mEffect = prefab == null ? null : Object.Instantiate(prefab);
	}
}
