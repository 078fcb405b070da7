using System;
using System.Collections.Generic;

/// <summary>
/// DL player progress and item counts (item id to count).
/// </summary>
[Serializable]
public class PlayerData : LocalDataBase<PlayerData>
{
	public int FinishDLGuide = 0;
	public int FinishJumpMenu = 0;
	public Dictionary<int, int> DLPropDataInfo = new Dictionary<int, int>() { { 20009, 0 }, { 20013, 0 } };
}
