// A row of the SkyDeformGroup table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class SkyDeformGroup
{
}
