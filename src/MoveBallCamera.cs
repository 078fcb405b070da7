using UnityEngine;

// The MB camera: follows the ball from behind and above and shows its speed lines while the ball runs.
public class MoveBallCamera : MonoBehaviour
{
	public static MoveBallCamera Instance;

	public Transform pTarget;
	Vector3 m_offset = new Vector3(0, 4, -8);

	GameObject m_speedLine;

	void Awake()
	{
		Instance = this;
		m_speedLine = transform.Find("SpeedLine").gameObject;
		m_speedLine.SetActive(false);
	}

	void LateUpdate()
	{
		if (pTarget != null)
		{
			transform.position = pTarget.position + m_offset;
		}
	}

	public void ActiveSpeedLine(bool _b)
	{
		if (m_speedLine.activeSelf != _b)
		{
			m_speedLine.SetActive(_b);
		}
	}
}
