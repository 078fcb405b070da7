/*
 * Sets the transform's local euler angles each physics step to a base angle plus an animation
 * curve value scaled per axis, playing the curve once or looping it until stopped. The base is
 * read once in Start, so every shake is laid over that angle.
 */
using UnityEngine;

public class CameraShakeAngle : MonoBehaviour {

	public enum PlayType
	{
		Stop, Loop, Once
	}

	public float startTime = 1f;
	private PlayType mPlayType = PlayType.Stop;
	
	public Vector3 directionStrength = new Vector3(0f, 1f, 0f);
	
	public float Speed = 1f;
	public AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0.3f), new Keyframe(0.3f, -0.3f), new Keyframe(0.6f, 0.3f), new Keyframe(0.9f, -0.3f), new Keyframe(1.2f, 0.3f));
	
	float timer = 0f;
	Vector3 thisAngle;
	Vector3 shakeAngle;
	
	
	// Use this for initialization
	void Start () {
		Stop();

		// Captured after Stop so each shake is added to this starting rotation and not to the
		// previous shake.
		thisAngle = transform.localEulerAngles;
	}

	public void SetData(PlayType _type, Vector3 _dirStrength, AnimationCurve _curve)
	{
		timer = 0f;
		mPlayType = _type;
		directionStrength = _dirStrength;
		curve = _curve;
	}

	public void Stop()
	{
		mPlayType = PlayType.Stop;
	}
	
	void FixedUpdate() {
		if(mPlayType == PlayType.Stop)
		{
			return;
		}
		
		shakeAngle = new Vector3(curve.Evaluate(timer*Speed)*directionStrength.x, curve.Evaluate(timer*Speed)*directionStrength.y, curve.Evaluate(timer*Speed)*directionStrength.z);

		transform.localEulerAngles = shakeAngle+thisAngle;
		
		timer += Time.deltaTime;
		
		// The last key's time ends one pass of the curve.
		Keyframe keyframe = curve.keys[curve.keys.Length-1];
		
		switch (mPlayType) {
		case PlayType.Loop:
			if(timer >= keyframe.time)
			{
				timer = 0f;
			}
			
			break;
		case PlayType.Once:
			if(timer >= keyframe.time)
			{
				mPlayType = PlayType.Stop;
			}
			
			break;
		}
		
		
	}
}
