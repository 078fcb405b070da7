// The game's component singleton: Instance adds T to a kept object named after T on first use.
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				Object.DontDestroyOnLoad(go);
				mInstance = go.AddComponent<T>();
			}
			return mInstance;
		}
	}
}
