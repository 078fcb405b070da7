using System.Collections.Generic;

// A shop or boost entry: spill 0 pays costValue of costItem, spill 1 pays through gift pGiftId; pLimit 1 sells it once.
public class CMShopData : ConfigDataT<CMShopData>
{
    public static readonly string fileName = "Data/XML/CMXML/CMShopData";

    public int id { get; set; }
    public int spill { get; set; }
    public int costItem { get; set; }
    public int costValue { get; set; }
    public string costHintId { get; set; }
    public string artId { get; set; }
    public string pImgGameBuy { get; set; }
    public Dictionary<int, int> getItem { get; set; }
    public int pGiftId { get; set; }
    public int pLimit { get; set; }
}
