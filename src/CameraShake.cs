/*
 * Offsets the transform's position each physics step by an animation curve value scaled per axis,
 * playing the curve once or looping it until stopped. The previous step's offset is subtracted
 * before the new one is added, so other movement of the transform is kept.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float startTime = 1f;
	private PlayType mPlayType = PlayType.Stop;

	public Vector3 directionStrength = new Vector3(0f, 1f, 0f);

	public float Speed = 1f;
	public AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0.3f), new Keyframe(0.3f, -0.3f), new Keyframe(0.6f, 0.3f), new Keyframe(0.9f, -0.3f), new Keyframe(1.2f, 0.3f));

	float timer = 0f;
	Vector3 thisPosition;
	Vector3 shakePosition;


	// Use this for initialization
	void Start () {
		Stop();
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

		// Removing last step's offset recovers the unshaken position.
		thisPosition = transform.position-shakePosition;
		shakePosition = new Vector3(curve.Evaluate(timer*Speed)*directionStrength.x, curve.Evaluate(timer*Speed)*directionStrength.y, curve.Evaluate(timer*Speed)*directionStrength.z);
		transform.position = shakePosition+thisPosition;

		timer += Time.deltaTime;

		// The last key's time marks the end of one pass of the curve.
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

	public enum PlayType
	{
		Stop, Loop, Once
	}
}
