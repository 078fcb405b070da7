using UnityEngine;

// A computer racer, named after its CMRoleInfoData role id: runs forward at its own speed once the start countdown ends.
[RequireComponent(typeof(CharacterController))]
public class SEHAIPlayer : MonoBehaviour
{
	public string m_strPlayerName;
	public float Speed = 18f;

	public CharacterController pController { get; private set; }

	void Awake()
	{
		pController = GetComponent<CharacterController>();
	}

	void Update()
	{
		if (SEHGameBeginManage.Instance.pIsRun)
		{
			pController.Move(new Vector3(0, 0, Speed * Time.deltaTime));
		}
	}
}
