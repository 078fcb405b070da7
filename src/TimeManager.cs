// The game's time control: pause and resume through Time.timeScale.
using UnityEngine;

public class TimeManager : SingletonNoMono<TimeManager>
{
	public const float fixedDeltaTime = 0.02f;

	public void GamePause() { Time.timeScale = 0; }
	public void GameResume() { Time.timeScale = 1; }
}
