public class HolidayData : ConfigDataT<HolidayData>
{
    /// <summary>
    /// Resource path for the holiday tab table, with no file extension.
    /// </summary>
    public static readonly string fileName = "Data/XML/CMXML/HolidayData";
    

    public int id { get; set; }
    /// <summary>
    /// 预留，不用填
    /// </summary>
    public string pImgTitle { get; set; }
    /// <summary>
    /// 图片地址，页签显示的文字 ,配置的格式和类型和CMPlayData相同
    /// </summary>
    public string pImgInfo { get; set; }
    /// <summary>
    /// txtExtra 是否需要一个额外的文本框（ 目前有滑雪板页签和复活币页签需要一个额外的文本框）
    /// </summary>
    public int pHasTxtExtra { get; set; }
    /// <summary>
    /// 类似txtExtra为r3d10页签多加一个额外的文本框 ，目前只用在了这个地方
    /// </summary>
    public int pHasTxtExtra2 { get; set; }
    /// <summary>
    /// 在修改文字后是否要在文本框添加内容
    /// </summary>
    public int pHasFillContent { get; set; }
    /// <summary>
    /// 按钮的图片地址
    /// </summary>
    public string pImgBtnSelect { get; set; }

}
