using System.Collections.Generic;
using UnityEngine;

// The games' audio: one pooled AudioSource per name from GameSpawnManager.SpawnAudio; music and sounds obey the switches of the game in play.
public class SEHAudioManager : SingletonNoMono<SEHAudioManager>
{
	Dictionary<string, AudioSource> mAudios = new Dictionary<string, AudioSource>();
	string mBgName;

	public void PlayAudio(string _name, bool _loop, bool _restart, AudioType _type)
	{
		if (_type == AudioType.BgMusic)
		{
			// One music at a time; it is remembered even when off, so ResumeBGM can start it later.
			if (_name != mBgName)
			{
				StopBackground();
			}
			mBgName = _name;
		}
		if (!IsOn(_type == AudioType.BgMusic))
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

	// MB's switches in scene Empty, RB's in RotationEmpty, the car game's elsewhere.
	bool IsOn(bool _music)
	{
		switch (Application.loadedLevelName)
		{
			case "Empty":
				return (_music ? MBPlayerData.Instance.pMusic : MBPlayerData.Instance.pSound) != 0;
			case "RotationEmpty":
				return (_music ? RBPlayerData.Instance.pMusic : RBPlayerData.Instance.pSound) != 0;
			default:
				return _music ? RCPlayerData.Instance.pIsMusic : RCPlayerData.Instance.pIsSound;
		}
	}

	public void PlayCoinAudio(string _name)
	{
		PlayAudio(_name, false, true, AudioType.Sound);
	}

	public void StopAudio(string _name)
	{
		AudioSource audio;
		if (mAudios.TryGetValue(_name, out audio) && audio != null)
		{
			audio.Stop();
		}
	}

	public void StopBackground()
	{
		if (mBgName != null)
		{
			StopAudio(mBgName);
		}
	}

	public void ResumeBGM(bool _isOn)
	{
		if (!_isOn)
		{
			StopBackground();
		}
		else if (mBgName != null)
		{
			PlayAudio(mBgName, true, false, AudioType.BgMusic);
		}
	}

	public void ClearAllAudio()
	{
		foreach (AudioSource audio in mAudios.Values)
		{
			if (audio != null)
			{
				audio.Stop();
				GameSpawnManager.Instance.DespawnAudio(audio.transform);
			}
		}
		mAudios.Clear();
	}
}
