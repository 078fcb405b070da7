// A row of the MonsterParData table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class MonsterParData
{
}
