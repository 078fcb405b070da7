// A name on the endless board.
public class CMRankInfoData : ConfigDataT<CMRankInfoData>
{
    public static readonly string fileName = "Data/XML/CMXML/CMRankInfoData";

    public int id { get; set; }
    public string pName { get; set; }
}
