public class CMFreeToyData : ConfigDataT<CMFreeToyData>
{
    /// <summary>
    /// Resource path for the table, with no file extension; its rows fill the properties below.
    /// </summary>
    public static readonly string fileName = "Data/XML/CMXML/CMFreeToyData";


    /// <summary>
    /// id
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// pArt
    /// </summary>
    public string pArt { get; set; }
    /// <summary>
    /// pContent
    /// </summary>
    public string pContent { get; set; }
    /// <summary>
    /// pTimeContent
    /// </summary>
    public string pTimeContent { get; set; }
    /// <summary>
    /// 推送时间（分）
    /// </summary>
    public int pPush { get; set; }
}
