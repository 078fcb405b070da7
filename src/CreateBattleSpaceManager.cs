// The battle's space: in this game the built track, which ExitGameScene releases.
public class CreateBattleSpaceManager
{
	static CreateBattleSpaceManager mInstance;
	public static CreateBattleSpaceManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new CreateBattleSpaceManager();
			}
			return mInstance;
		}
	}

	public void ExitGameScene()
	{
		SceneSectionManager.Instance.Release();
	}
}
