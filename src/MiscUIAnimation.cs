using UnityEngine;

/// <summary>
/// One UI effect: loads the effect view under a parent and plays its particle system.
/// </summary>
public class MiscUIAnimation
{
	public int pId;
	public Object obscore;

	public ParticleSystem EffectPlay(Transform parent, string path, Vector3 position, UIBoxBase box, int id, bool loop, bool canveSpe)
	{
		pId = id;
		GameObject prefab = Resources.Load<GameObject>(path);
		if (prefab == null)
		{
			return null;
		}
		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.transform.SetParent(parent);
		go.transform.localPosition = position;
		obscore = go;
		ParticleSystem system = go.GetComponent<ParticleSystem>();
		if (system == null)
		{
			system = go.AddComponent<ParticleSystem>();
		}
		system.loop = loop;
		system.Play();
		return system;
	}
}
