// The battle's surroundings: in this game the race effects and the sky, which ReleaseEnvironment releases.
public class EnvironmentManager : SingletonNoMono<EnvironmentManager>
{
	public void ReleaseEnvironment()
	{
		SEHEffectManage.Instance.Release();
		if (SkyBoxLogic.Instance != null)
		{
			SkyBoxLogic.Instance.Release();
		}
	}
}
