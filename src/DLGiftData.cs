/// <summary>
/// Row type for a config table that ConfigDataT loads from the CMGiftData path in the CM folder;
/// each entry holds string art and text ids, a search id, a type code and a getItem map of integer
/// pairs.
/// </summary>
public class DLGiftData : ConfigDataT<DLGiftData>
{
    public static readonly string fileName = "Data/XML/CMXML/CMGiftData";


    public string name { get; set; }
    public string baseMapId { get; set; }
    public string costHintId { get; set; }
    public string artId { get; set; }
    public string propId { get; set; }
    public string giftTitleId { get; set; }
    public int searchID { get; set; }
    public System.Collections.Generic.Dictionary<int, int> getItem { get; set; }
    public int type { get; set; }
    /// <summary>
    /// 红包界面角色图片
    /// </summary>
    public string pImgRole { get; set; }
}
