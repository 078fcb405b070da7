// The race modes, as CMLevelData.pLevelType holds them.
public enum EGameType { Start = 1, Challenge = 2, Endless = 3 }
