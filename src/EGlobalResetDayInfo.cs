// The daily events RCPlayerData.SetResetInfo counts; the counts start again each day.
public enum EGlobalResetDayInfo
{
    DayCollectLighting,
    DayCollectUpCar,
}
