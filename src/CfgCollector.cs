/// <summary>
/// Base for config readers: LoadCfg runs the subclass's InternalLoadCfg, and destruction runs the
/// base teardown before InternalClearCfg.
/// </summary>
public abstract class CfgCollector : ObjectBase
{
    protected CfgCollector()
    {
    }

    public void LoadCfg()
    {
        InternalLoadCfg();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        InternalClearCfg();
    }

    protected virtual void InternalLoadCfg()
    {
    }

    protected virtual void InternalClearCfg()
    {
    }
}
