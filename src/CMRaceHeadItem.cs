using UnityEngine;

// An AI's head on the race HUD's bottom row: slides left or right by how far the AI is behind or ahead of the player, until stopped.
public class CMRaceHeadItem : MonoBehaviour
{
	const float SCALE = 5f;
	const float MAX_X = 300f;

	private SEHPlayer mPlayer;
	private SEHAIPlayer mAI;
	private ERaceHeadStatue mStatue;

	public void Create(SEHPlayer _player, SEHAIPlayer _ai)
	{
		mPlayer = _player;
		mAI = _ai;
		mStatue = ERaceHeadStatue.Run;
	}

	public void SetHeadStatue(ERaceHeadStatue _statue)
	{
		mStatue = _statue;
	}

	void Update()
	{
		if (mStatue == ERaceHeadStatue.Stop || mPlayer == null || mAI == null)
		{
			return;
		}
		RectTransform rt = GetComponent<RectTransform>();
		Vector2 pos = rt.anchoredPosition;
		pos.x = Mathf.Clamp((mAI.transform.position.z - mPlayer.transform.position.z) * SCALE, -MAX_X, MAX_X);
		rt.anchoredPosition = pos;
	}
}
