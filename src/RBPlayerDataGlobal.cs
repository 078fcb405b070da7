// RB's fixed rules.
public static class RBPlayerDataGlobal
{
	public const int ReviveNeedDiamond = 10;
}
