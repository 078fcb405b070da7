/// <summary>
/// Row type for a config table that ConfigDataT loads from the DL7DaysData path; each entry holds a
/// reward map of integer pairs, title and art ids, a shown-item list, a search id, description text
/// and image names.
/// </summary>
public class DL7DaysData : ConfigDataT<DL7DaysData>
{
    public static readonly string fileName = "Data/XML/DLXML/DL7DaysData";


    public System.Collections.Generic.Dictionary<int, int> reward { get; set; }
    public string titleId { get; set; }
    public string artId { get; set; }
    public System.Collections.Generic.List<int> showGetItem { get; set; }
    public int searchID { get; set; }
    /// <summary>
    /// 商品描述
    /// </summary>
    public string des { get; set; }


    public int isShowTip { get; set; }

    /// <summary>
    /// 七日图片
    /// </summary>
    public string imgArt { get; set; }

    public string imgDetail { get; set; }
}
