// The roles of a battle: in this game the racers, which ClearRole releases.
public class RoleService : SingletonNoMono<RoleService>
{
	public void ClearRole()
	{
		SEHCharacterManager.Instance.Release();
	}
}
