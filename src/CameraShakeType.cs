// The camera rig's shakes.
public enum CameraShakeType { None, SpeedUp, SpeedUpLoop, Blast }
