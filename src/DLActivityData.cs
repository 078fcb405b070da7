public class DLActivityData : ConfigDataT<DLActivityData>
{
    public static readonly string fileName = "Data/XML/MSXML/MSActivityData";

    public string explanation { get; set; }
}
