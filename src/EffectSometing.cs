using UnityEngine;

public class EffectSometing
{
	public int EffectID;
	public ParticleSystem pSystem;
}
