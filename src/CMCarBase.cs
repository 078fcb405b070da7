using System;

// One car's saved record: its id and its four upgrade levels (speed, acceleration, nitro, shield).
[Serializable]
public class CMCarBase
{
    public int pId;
    public int pCurSpeedLvl;
    public int pCurAcceLvl;
    public int pCurNO2Lvl;
    public int pCurDefLvl;
}
