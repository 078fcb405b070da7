using UnityEngine;

// MB's sounds, played through SEHAudioManager's pooled sources; sounds stay silent while MBPlayerData.pSound is 0.
public class ZALTARIOAudioManager : SingletonNoMono<ZALTARIOAudioManager>
{
	public void PlayAudio(string _name, bool _loop, bool _restart, AudioType _type)
	{
		if (_type == AudioType.Sound && MBPlayerData.Instance.pSound == 0)
		{
			return;
		}

		SEHAudioManager.Instance.PlaySource(_name, _loop, _restart);
	}
}
