// The DL activity table: each row's explanation, shown by DLActiviyExplicationPanel.setparam.
public class DLActivityData : ConfigDataT<DLActivityData>
{
    public static readonly string fileName = "Data/XML/MSXML/MSActivityData";

    public string explanation { get; set; }
}
