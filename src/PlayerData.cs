// DL player progress (guide, jump menu) and item counts (item id to count), saved through LocalDataBase.
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerData : LocalDataBase<PlayerData>
{
	public int FinishDLGuide;
	public int FinishJumpMenu;
	public Dictionary<int, int> DLPropDataInfo = new Dictionary<int, int>() { { 20009, 0 }, { 20013, 0 } };
}
