// A row of the SkyDeformData table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class SkyDeformData
{
}
