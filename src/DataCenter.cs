using UnityEngine;

/// <summary>
/// Holds the DL save data; both parts are loaded from their save files on first use.
/// </summary>
public class DataCenter
{
	public static DataCenter Instance = new DataCenter();

	public PassDataHandle PassData;
	public PlayerData PlayerData;

	public DataCenter()
	{
		PassData = new PassDataHandle();
		PassData.Load();
		PlayerData = new PlayerData();
		PlayerData.Load();
	}
}
