// One of CfgCollectorManager's config readers: a CfgCollector that nothing creates.
public class MaterialCfgReader : CfgCollector
{
}
