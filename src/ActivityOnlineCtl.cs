// The race's temporary switches: the boosts chosen before a race, its difficulty and the rank effect lock.
public class ActivityOnlineCtl : MonoSingleton<ActivityOnlineCtl>
{
    public bool pIsDifDegreeEft;
    public bool pIsGameBack;
    public int pLevelDiffculty;
    public bool pTempUpMaxSpeed;
    public bool pTempDoubleCoin;
    public bool pTempShield;
    public bool pTempPlusTime;

    public void ResetTempData()
    {
        pTempUpMaxSpeed = false;
        pTempDoubleCoin = false;
        pTempShield = false;
        pTempPlusTime = false;
    }
}
