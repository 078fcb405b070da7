// The start of a race: held, counting down, running.
public enum EGameBeginStatus { None, Show, Run }
