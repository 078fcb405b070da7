using System.Collections.Generic;
using UnityEngine;

// MB's sounds: one pooled AudioSource per name from GameSpawnManager.SpawnAudio; sounds stay silent while MBPlayerData.pSound is 0.
public class ZALTARIOAudioManager
{
	static ZALTARIOAudioManager mInstance;
	public static ZALTARIOAudioManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new ZALTARIOAudioManager();
			}
			return mInstance;
		}
	}

	Dictionary<string, AudioSource> mAudios = new Dictionary<string, AudioSource>();

	public void PlayAudio(string _name, bool _loop, bool _restart, AudioType _type)
	{
		if (_type == AudioType.Sound && MBPlayerData.Instance.pSound == 0)
		{
			return;
		}

		AudioSource audio;
		if (!mAudios.TryGetValue(_name, out audio) || audio == null)
		{
			Transform trans = GameSpawnManager.Instance.SpawnAudio(_name, "Audio/" + _name);
			if (trans == null)
			{
				return;
			}
			audio = trans.GetComponent<AudioSource>();
			audio.enabled = true;
			mAudios[_name] = audio;
		}
		audio.loop = _loop;
		if (_restart || !audio.isPlaying)
		{
			audio.Play();
		}
	}
}
