// A row of the MaterialData table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class MaterialData
{
}
