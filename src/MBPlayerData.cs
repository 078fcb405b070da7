using System;

// The MB save: the level index and the vibrate, music and sound switches (1 on, 0 off).
[Serializable]
public class MBPlayerData : LocalDataBase<MBPlayerData>
{
	public int pLevelID = 0;
	public int pVibrate = 1;
	public int pMusic = 1;
	public int pSound = 1;

	static MBPlayerData mInstance;
	public static MBPlayerData Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new MBPlayerData();
				mInstance.Load();
			}
			return mInstance;
		}
	}
}
