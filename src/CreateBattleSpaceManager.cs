// The battle's space: in this game the built track, which ExitGameScene releases.
public class CreateBattleSpaceManager : SingletonNoMono<CreateBattleSpaceManager>
{
	public void ExitGameScene()
	{
		SceneSectionManager.Instance.Release();
	}
}
