// One UI effect: its view loaded under a parent, playing until stopped, or until its particle system stops unless it loops.
using System.Collections;
using UnityEngine;

public class MiscUIAnimation
{
	public int pId;
	public Object pEffectObject;

	public ParticleSystem EffectPlay(Transform parent, string path, Vector3 position, UIBoxBase box, int id, bool loop, bool canveSpe)
	{
		pId = id;
		GameObject prefab = Resources.Load<GameObject>(path);
		if (prefab == null)
			return null;
		GameObject go = Object.Instantiate(prefab);
		go.transform.SetParent(parent);
		go.transform.localPosition = position;
		pEffectObject = go;
		ParticleSystem system = go.GetComponent<ParticleSystem>();
		if (system == null)
			system = go.AddComponent<ParticleSystem>();
		system.loop = loop;
		system.Play();
		if (!loop && GameInterface.Instance != null)
			GameInterface.Instance.StartCoroutine(EndWhenStopped(system));
		return system;
	}

	IEnumerator EndWhenStopped(ParticleSystem system)
	{
		while (system != null && system.isPlaying)
			yield return null;
		if (pEffectObject != null)
			Object.Destroy(pEffectObject);
	}
}
