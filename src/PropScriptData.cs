// A row of the PropScriptData table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class PropScriptData
{
}
