using System;

// The RB save: the level index, music and sound switches (1 on, 0 off), diamonds and the best score.
[Serializable]
public class RBPlayerData : LocalDataBase<RBPlayerData>
{
	public int pLevelID = 0;
	public int pMusic = 1;
	public int pSound = 1;
	public int pDiamond = 0;
	public int HistoryScore = 0;

	static RBPlayerData mInstance;
	public static RBPlayerData Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new RBPlayerData();
				mInstance.Load();
			}
			return mInstance;
		}
	}
}
