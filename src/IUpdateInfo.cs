// A panel that RCUILogic.SetPlayerData refreshes while it is registered.
public interface IUpdateInfo
{
    void UpdatePlayerInfo(RCPlayerData pd);
}
