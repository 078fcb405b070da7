using System.Collections.Generic;
using UnityEngine;

// The RB ball's state: a component of its view that runs it along its path, counts the score and takes its contacts.
public class RotationPathState : MonoBehaviour
{
	const int IDLE = 0, RUN = 1, PLAYBACK = 2, DEAD = 3;

	RotationPathScript m_path;
	CharacterController m_controller;
	int m_state = IDLE;
	float m_fSpeed = 10;

	// Puts the ball at the path's start, not moving, on a fresh path script.
	public void Ready(List<Vector3> _points, List<Quaternion> _quas)
	{
		m_state = IDLE;
		m_controller = GetComponent<CharacterController>();
		m_path = new RotationPathScript();
		m_path.Init(transform, transform.Find("Model"));
		m_path.SetPathState(this);
		m_path.SetRoadPoint(_points, _quas);
	}

	public void Run()
	{
		m_state = RUN;
	}

	public void Revive()
	{
		m_state = PLAYBACK;
		m_path.Path_Playback();
	}

	public void PathFinish()
	{
		m_state = RUN;
	}

	void Update()
	{
		if (m_state != RUN && m_state != PLAYBACK)
		{
			return;
		}
		// The path script moves the transform; the step is then made again through the controller so contacts are met.
		Vector3 from = transform.position;
		if (m_state == RUN)
		{
			m_path.ScriptStateUpdate(m_fSpeed);
			RBPlayerDataGameData.Instance.Score += m_fSpeed * Time.deltaTime;
		}
		else
		{
			m_path.ScriptStateUpdate_Playback(m_fSpeed);
		}
		Vector3 step = transform.position - from;
		transform.position = from;
		m_controller.Move(step);
	}

	void OnTriggerEnter(Collider other)
	{
		if (m_state != RUN)
		{
			return;
		}
		if (other.gameObject.layer == (int)Layers.Barricades)
		{
			m_state = DEAD;
			UIManager.Instance.CreateAndGetUIPage<RBRevivePanel>().Show();
		}
		else if (other.tag == "Diamond")
		{
			other.gameObject.SetActive(false);
			RBPlayerData.Instance.pDiamond++;
			RBPlayerData.Instance.Save();
		}
	}
}
