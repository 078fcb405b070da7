// A row of the ShaderDeformGroup table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class ShaderDeformGroup
{
}
