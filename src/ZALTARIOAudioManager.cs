using UnityEngine;

// MB's sounds, played through SEHAudioManager, which gates them on MBPlayerData's switches in MB's scene.
public class ZALTARIOAudioManager : SingletonNoMono<ZALTARIOAudioManager>
{
	public void PlayAudio(string _name, bool _loop, bool _restart, AudioType _type)
	{
		SEHAudioManager.Instance.PlayAudio(_name, _loop, _restart, _type);
	}
}
