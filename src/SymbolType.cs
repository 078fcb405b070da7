 /// <summary>
 /// Image keys for race achievement markers; comments give the in-game label.
 /// </summary>
 public sealed class SymbolType {
  public static string PerfactStart = "wmkc";//完美开场
  public static string Acce = "js_A";//巡航加速
  public static string SlowDown = "js_B";//巡航减速
  public static string FlyUp = "fx";//完美起飞
  public static string PlusTime = "jias";//加速剩余时间
  public static string OverTake = "cc";//极速超车
  public static string FruitMaster = "sgds";//水果达人
 }
