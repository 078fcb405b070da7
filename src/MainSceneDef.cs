// The car game's fixed scene values (the garage cars in order, the road's lane x positions) and the role voices.
public class MainSceneDef : SingletonNoMono<MainSceneDef>
{
    public int[] pCarName = new int[] { 14001, 14002, 14003, 14004, 14101 };
    public float[] pRoadPosID = new float[] { -3f, 0f, 3f };

    public void PlaySwitchRoleAudio(int roleId)
    {
        StopAllRoleAudio();
        if (ConfigDataT<CMRoleInfoData>.dataMap.ContainsKey(roleId))
        {
            SEHAudioManager.Instance.PlayAudio(ConfigDataT<CMRoleInfoData>.dataMap[roleId].pAudio[0], false, true, AudioType.Sound);
        }
    }

    public void StopAllRoleAudio()
    {
        foreach (var role in ConfigDataT<CMRoleInfoData>.dataMap.Values)
        {
            for (int i = 0; i < role.pAudio.Count; i++)
            {
                SEHAudioManager.Instance.StopAudio(role.pAudio[i]);
            }
        }
    }
}
