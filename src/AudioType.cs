// The game's own sound kinds (it shadows UnityEngine.AudioType): background music or a sound.
public enum AudioType { BgMusic, Sound }
