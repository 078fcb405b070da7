// A bottom-row head of the race HUD: following its racer or stopped.
public enum ERaceHeadStatue { Run, Stop }
