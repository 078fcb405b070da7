// Where a race effect belongs.
public enum SEHEffectType { Game }
