// A row of the MonsterOptData table (ConfigDataT); nothing reads it and no file ships, so it loads empty.
public class MonsterOptData
{
}
