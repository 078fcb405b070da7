// The game's state base: entered through GameStateManager, told of its scene load by GameSceneManager.
using System.Collections;

public class GameState
{
	public const string SCENE_TAG = "SceneName";

	protected EGameMode mGameMode;
	protected EGameState mGameState;
	protected SceneSectionManager sceneManager;

	// Enters this state over the current one (PopSwitchGS comes back).
	public virtual void SwitchGS() { GameStateManager.Instance.SwitchGS(this); }
	// Enters this state in place of the current one.
	public virtual void JumpGS() { GameStateManager.Instance.JumpGS(this); }

	public T CreateAndGetUIPage<T>(object param1 = null, object param2 = null) where T : UIBoxBase
	{
		return UIManager.Instance.CreateAndGetUIPage<T>(param1, param2);
	}

	protected void SectionInit() { sceneManager = SceneSectionManager.Instance; }

	internal void Activity() { OnActivity(); }
	internal void Deactivity() { OnDeactivity(); }
	internal void Update(float deltaTime) { OnGameStateUpdate(deltaTime); }
	internal void LateUpdate(float deltaTime) { OnGameStateLateUpdate(deltaTime); }
	internal void GoingUnload() { OnGameStateGoingUnload(); }
	internal void Destroy() { OnGameStateDestroy(); }

	// The scene load: WasLoaded, then the preloading coroutine (Again when the same scene was reloaded), then Finish.
	internal IEnumerator LoadScene(int levelId, bool again)
	{
		OnGameStateWasLoaded(levelId);
		yield return again ? OnPreloadingResAgain() : OnPreloadingRes();
		OnFinishLoadingScene();
	}

	protected virtual void OnActivity() { }
	protected virtual void OnDeactivity() { }
	protected virtual void OnGameStateWasLoaded(int levelId) { }
	protected virtual IEnumerator OnPreloadingRes() { yield break; }
	protected virtual IEnumerator OnPreloadingResAgain() { yield break; }
	protected virtual void OnFinishLoadingScene() { }
	protected virtual void OnGameStateUpdate(float deltaTime) { }
	protected virtual void OnGameStateLateUpdate(float deltaTime) { }
	protected virtual void OnGameStateGoingUnload() { }
	protected virtual void OnGameStateDestroy() { }
}
