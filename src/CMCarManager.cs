// The menu's car model in use (RCUILogic.GetRoleManager().pCarManager).
public class CMCarManager
{
    public int pCurCar = RCPlayerData.Instance.pInGameCarName;

    public void ActiveCar(int id)
    {
        pCurCar = id;
    }
}
