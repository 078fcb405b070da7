// The DL save data: chapter progress and player data, each loaded from its save file on first use.
public class DataCenter
{
	private static DataCenter mInstance;

	public static DataCenter Instance
	{
		get
		{
			if (mInstance == null)
				mInstance = new DataCenter();
			return mInstance;
		}
	}

	public PassDataHandle PassData = new PassDataHandle();
	public PlayerData PlayerData = new PlayerData();

	private DataCenter()
	{
		PassData.Load();
		PlayerData.Load();
	}
}
