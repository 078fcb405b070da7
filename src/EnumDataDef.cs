// The UI framework's shared enums.
public class EnumDataDef
{
    public enum TipType
    {
        Confirm,
    }
}
