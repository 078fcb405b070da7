using System.Collections.Generic;

// A role: its voice lines (0 on switching to it, 1 on closing the boost panel) and its race head art.
public class CMRoleInfoData : ConfigDataT<CMRoleInfoData>
{
    public static readonly string fileName = "Data/XML/CMXML/CMRoleInfoData";

    public int id { get; set; }
    public List<string> pAudio { get; set; }
    public string pRaceImg { get; set; }
}
