// The guide's sections: each value but None names a child of CMGuidePanel's Section, in list order.
public enum EGuideType
{
    None = -1,
    Main = 0,
    Left = 1,
    Right = 2,
}
