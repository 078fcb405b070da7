// A head of the rank editor: tile art, head art and the role that must be unlocked to use it.
public class CMRankEditorData : ConfigDataT<CMRankEditorData>
{
    public static readonly string fileName = "Data/XML/CMXML/CMRankEditorData";

    public int id { get; set; }
    public string pImgBG { get; set; }
    public string pImgHead { get; set; }
    public int pRoleId { get; set; }
}
