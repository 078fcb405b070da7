// A played UI effect as MiscUIAnimationManager hands it out: its id and particle system.
using UnityEngine;

public class EffectSometing
{
	public int EffectID;
	public ParticleSystem pSystem;
}
