// The MB ball's skills: the ball stops and kills them through these calls; it has no skills yet, so they do nothing.
public class ZALTARIOCharacterSkill
{
	public void Stop(bool _b)
	{
	}

	public void Dead(bool _b)
	{
	}
}
