// The roles of a battle: in this game the racers, which ClearRole releases.
public class RoleService
{
	static RoleService mInstance;
	public static RoleService Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new RoleService();
			}
			return mInstance;
		}
	}

	public void ClearRole()
	{
		SEHCharacterManager.Instance.Release();
	}
}
