// A row of the ShaderDeformData table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class ShaderDeformData
{
}
