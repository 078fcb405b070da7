/// <summary>
/// Row type for a config table that ConfigDataT loads from the MSPropData path; each entry holds
/// score and base-time integers, type, name and tips text, a server mail gift id and a shop item
/// id.
/// </summary>
public class DLPropData : ConfigDataT<DLPropData>
{
    public static readonly string fileName = "Data/XML/MSXML/MSPropData";


    public int getScore { get; set; }
    public int basisTime { get; set; }
    public string type { get; set; }
    public string name { get; set; }
    
    /// <summary>
    /// 服务器邮件礼包id
    /// </summary>
    public int giftid { get; set; }
    /// <summary>
    /// 商城商品id
    /// </summary>
    public int shopid { get; set; }
    public string tips { get; set; }
}
