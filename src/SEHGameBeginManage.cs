using System.Collections;
using UnityEngine;

// The start of a race: SetStatus(Show) and EndlessCount count 3 s down, then the racers run and the track's items come alive.
public class SEHGameBeginManage : SingletonNoMono<SEHGameBeginManage>
{
	EGameBeginStatus mStatus = EGameBeginStatus.None;

	public bool pIsRun
	{
		get { return mStatus == EGameBeginStatus.Run; }
	}

	public void SetStatus(EGameBeginStatus _status)
	{
		mStatus = _status;
		if (_status == EGameBeginStatus.Show)
		{
			GameInterface.Instance.StartCoroutine(CountDown());
		}
		SceneSectionManager.Instance.SetActionStart(_status == EGameBeginStatus.Run);
	}

	public void EndlessCount()
	{
		SetStatus(EGameBeginStatus.Show);
	}

	IEnumerator CountDown()
	{
		for (int i = 3; i > 0; i--)
		{
			SEHAudioManager.Instance.PlayAudio("Count_down" + i, false, true, AudioType.Sound);
			yield return new WaitForSeconds(1f);
		}
		if (mStatus == EGameBeginStatus.Show)
		{
			SetStatus(EGameBeginStatus.Run);
		}
	}
}
