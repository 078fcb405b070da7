// The battle's surroundings: in this game the race effects and the sky, which ReleaseEnvironment releases.
public class EnvironmentManager
{
	static EnvironmentManager mInstance;
	public static EnvironmentManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new EnvironmentManager();
			}
			return mInstance;
		}
	}

	public void ReleaseEnvironment()
	{
		SEHEffectManage.Instance.Release();
		if (SkyBoxLogic.Instance != null)
		{
			SkyBoxLogic.Instance.Release();
		}
	}
}
