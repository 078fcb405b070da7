// A race mode of the level panel (1 championship, 2 fruit, 3 endless): its type and its art names.
public class CMLevelData : ConfigDataT<CMLevelData>
{
    public static readonly string fileName = "Data/XML/CMXML/CMLevelData";

    public int id { get; set; }
    public int pLevelType { get; set; }
    public string pImgLevel { get; set; }
    public string pImgSelect { get; set; }
    public string pImgDetail { get; set; }
}
