/*
 * An item holding steering and tilt values, which are zeroed on Init, with a helper that reads
 * horizontal input.
 */
using UnityEngine;

//====================== ControlAircraft ======================
public class ControlAircraft : ItemBase {

	private float steer;
	private float tilt;
	private float steerHorizontalSpeed = 1f;
	private float steerSpeed = 2f;
	private float steerMultiple = 0.2f;
	private float tiltAngle = 30f;
	private float tiltSpeed = 10f;
	
	public override void Init ()
	{
		base.Init ();
		steer = 0f;
		tilt = 0f;
	}
	
	private float GetSteerInput() {
		// Unity's GetAxis gives a smoothed value from -1 to 1.
		return Input.GetAxis("Horizontal");
	}
}
