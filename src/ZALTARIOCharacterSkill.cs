// The MB ball's skills: they pause while the ball is stopped or dead.
public class ZALTARIOCharacterSkill
{
	bool m_bStop = true;
	bool m_bDead = false;

	public void Stop(bool _b)
	{
		m_bStop = _b;
	}

	public void Dead(bool _b)
	{
		m_bDead = _b;
	}
}
