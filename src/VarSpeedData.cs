// A row of the VarSpeedData table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class VarSpeedData
{
}
