// One of CfgCollectorManager's config readers: a CfgCollector with no data of its own to load.
public class BossLogicTauntCfgReader : CfgCollector
{
}
