// The menu's role model in use (RCUILogic.GetRoleManager) and its car manager.
public class CMRoleManager
{
    public CMCarManager pCarManager = new CMCarManager();
    private string mCurModelName = RCPlayerData.Instance.pInGameModelName.ToString();

    public string GetCurModelName()
    {
        return mCurModelName;
    }

    public void ActiveModel(string name)
    {
        mCurModelName = name;
    }
}
