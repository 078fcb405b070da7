using UnityEngine;

// Keeps the camera rig behind and above its target, easing the height.
public class SmoothFollow : MonoBehaviour
{
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;

	public Transform pTarget { get; set; }

	float mHeight;

	void LateUpdate()
	{
		if (pTarget == null)
		{
			return;
		}
		Vector3 pos = pTarget.position;
		mHeight = Mathf.Lerp(mHeight, pos.y + height, heightDamping * Time.deltaTime);
		transform.position = new Vector3(pos.x, mHeight, pos.z - distance);
	}

	public void SetMomentWantedHeight()
	{
		if (pTarget != null)
		{
			mHeight = pTarget.position.y + height;
		}
	}
}
