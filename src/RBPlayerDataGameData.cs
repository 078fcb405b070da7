// The running RB game's values: its score, whether the free revive was offered, the preview hue.
public class RBPlayerDataGameData : SingletonNoMono<RBPlayerDataGameData>
{
	public float Score = 0;
	public int FreeRevive = 0;
	public float Hue = 0;

}
