using System.Collections.Generic;

// A garage car: title art, buy cost ("item:count" or "0"), upgrade cost per level ("item*count"), preview placement, role.
public class CMCarData : ConfigDataT<CMCarData>
{
    public static readonly string fileName = "Data/XML/CMXML/CMCarData";

    public int id { get; set; }
    public string pImgName { get; set; }
    public string pBuyCost { get; set; }
    public List<string> pUpCost { get; set; }
    public float pCamSizeCarPanel { get; set; }
    public List<float> pPosCarPanel { get; set; }
    public List<float> pAngCarPanel { get; set; }
    public int pRoleId { get; set; }
}
