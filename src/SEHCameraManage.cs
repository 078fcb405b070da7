/*
 * Singleton that drives the main camera's parent transform and camera from gameplay calls. The
 * Start methods and SetFOV store a target and raise a flag, and FixedUpdate eases toward the
 * target with Lerp until within 0.05, then clears the flag. FixedUpdate does nothing while the
 * player has passed the game. Shakes are forwarded to the CameraShake and CameraShakeAngle
 * components on the parent, and speed-line and weather effects are created once through
 * SEHEffectManage and afterwards only toggled. Awake caches the first child as the camera parent
 * and records its starting angles, FOV and far plane, which the Reset methods restore.
 */
using UnityEngine;

public class SEHCameraManage : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; null until then, and the last Awake wins if more than one instance exists.
	/// </summary>
	private static SEHCameraManage mInstance = null;
	public static SEHCameraManage Instance
	{
		get{
			return mInstance;
		}
	}

	/////////////////////////////////////////////////////////变量/////////////////////////////////////////////////////
	private Transform mCameraParent;  //main camera 的父物体
	public Transform pCameraParent
	{
		get{ return mCameraParent; }
	}
	private SmoothFollow mSmoothFollow;
	public SmoothFollow pSmoothFollow
	{
		get{ return mSmoothFollow; }
	}

	private CameraShakeType m_cameraShakeType;

	private CameraShake mCameraShake;
	private CameraShakeAngle mCameraShakeAngle;
	private CameraMohu mCameraMohu;
	
	
	private Vector3 mCameraAngle;
	
	
	private bool m_bIsCameraVague = false;
	private float m_fCameraVagueValue = 0.0f;
	private bool m_bStartCameraEffMove = false;
	private bool m_bDoubleJumpCamera = false;
	private bool m_bIsLookTarget = false;
	private float m_fDoubleJumpCameraY = 0f;
	private Vector3 mCameraEffMovePos;
	private Vector3 mCameraEffMoveAngle;
	private float m_fTimeMultiple;
	private bool m_bIsCameraMovePos;
	private bool m_bIsCameraMoveAngle;

	private bool mIsChangeCameraView = false;
	private float mCameraViewValue;
	private Camera mCamera;
	public Camera pCamera	{	get{return mCamera;}     }
	private float m_fInitAngleX;


	private bool m_bIsChangeFOV = false;
	private float m_fCurFOV;
	private float m_fFOV;

	private GameObject m_gSpeedLineEff;  //gameobject speed line effect
	private GameObject m_gSpeedLineEff2;  //gameobject speed line effect2

	private GameObject m_gSpeedLineSmallJet;
	private GameObject m_gSpeedLineClickJet;
	private GameObject m_gSpeedLinePlane;

	//朝上天气特效
	private GameObject m_gWeatherEffect;
	private int m_iWeatherEffType;
	private float m_fWeatherEffTime;
	private bool m_bIsWeatherEffLogic = false;

	private float m_fFarValue;

	[HideInInspector]
	public int localSkyid;
	///////////////////////////////////////////////////////方法/////////////////////////////////////////////////
	void Awake()
	{
		mInstance = this;
		// The first child carries the Camera as well as the shake and blur components looked up
		// below.
		mCameraParent = transform.GetChild(0);
		mCamera = mCameraParent.GetComponent<Camera>();
		// Kept as the FOV that ResetFOV returns to.
		m_fCurFOV = mCamera.fieldOfView;
		mCameraShakeAngle = mCameraParent.GetComponent<CameraShakeAngle>();
		mCameraShake = mCameraParent.GetComponent<CameraShake>();
		mCameraMohu = mCameraParent.GetComponent<CameraMohu>();
		mSmoothFollow = GetComponent<SmoothFollow>();
		
		// Base local angles restored by ResetCameraPos, ResetCameraMove and ResetCameraParent.
		mCameraAngle = mCameraParent.transform.localEulerAngles;
		m_bStartCameraEffMove = false;
		m_bIsLookTarget = false;
		m_fInitAngleX = mCameraParent.localEulerAngles.x;

		m_fFarValue = mCamera.farClipPlane;
	}
	void Start () {
		
	}
	
	void FixedUpdate () {
		if(SEHCharacterManager.Instance.pPlayer.pIsPassGame)
		{
			return;
		}

		if (m_bIsLookTarget)
		{
			// Lerp with factor deltaTime*6 closes a fixed fraction of the gap each step; with a
			// 0.02 step the factor is 0.12, so 12% of the remaining rotation is covered per step.
			mCameraParent.transform.rotation = Quaternion.Lerp(mCameraParent.transform.rotation, Quaternion.Euler(GetLookTargetAngle()), Time.deltaTime*6);

		}

		// The eased move takes priority; the double-jump height follow runs only when no move is
		// active.
		if (m_bStartCameraEffMove)
		{
			if (m_bIsCameraMovePos)
			{
				mCameraParent.transform.localPosition = Vector3.Lerp(mCameraParent.transform.localPosition, mCameraEffMovePos, Time.deltaTime * m_fTimeMultiple);
			
				if (Vector3.Distance(mCameraParent.transform.localPosition, mCameraEffMovePos) < 0.05f) 
				{
					m_bIsCameraMovePos = false;
				}
			}

			if (m_bIsCameraMoveAngle)
			{
				mCameraParent.transform.localRotation = Quaternion.Lerp(mCameraParent.transform.localRotation, Quaternion.Euler(mCameraEffMoveAngle), Time.deltaTime * m_fTimeMultiple);
				// Compared as rotations, since euler angles read back in 0–360 and a negative target
				// would never count as reached.
				if (Quaternion.Angle(mCameraParent.transform.localRotation, Quaternion.Euler(mCameraEffMoveAngle)) < 0.05f) 
				{
					m_bIsCameraMoveAngle = false;
				}
			}

			

			// The move ends once both parts are done or were not requested.
			if (!m_bIsCameraMovePos && !m_bIsCameraMoveAngle)
			{
				m_bStartCameraEffMove = false;
			}
		}
		else if (m_bDoubleJumpCamera)
		{
			float height = SEHCharacterManager.Instance.pPlayer.pGroundHeight;
			Vector3 playerPos = SEHCharacterManager.Instance.pPlayer.transform.position;

			// Above 6 units over the ground the camera rises by the excess; a player at y 10 over
			// ground 2 gives 2, added to the height stored by StartDoubleJumpCamera.
			if ((playerPos.y - height) > 6)
			{
				float offHeight = playerPos.y - height-6;
				Vector3 cameraPos = mCameraParent.transform.localPosition;
				cameraPos.y = offHeight + m_fDoubleJumpCameraY;
				mCameraParent.transform.localPosition = cameraPos;
			}
		}

		// Shares m_fTimeMultiple with StartCameraMove, so the later call sets the rate for both.
		if (mIsChangeCameraView)
		{
			mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, mCameraViewValue, Time.deltaTime * m_fTimeMultiple);
			if (Mathf.Abs(mCamera.fieldOfView - mCameraViewValue) < 0.05f)
			{
				mIsChangeCameraView = false;
			}
		}

		/////camera vague
		if (m_bIsCameraVague)
		{
			mCameraMohu._fSampleDist = Mathf.Lerp(mCameraMohu._fSampleDist, m_fCameraVagueValue, Time.deltaTime * 6f);
			if (Mathf.Abs(mCameraMohu._fSampleDist - m_fCameraVagueValue) <= 0.05f)
			{
				mCameraMohu._fSampleDist = m_fCameraVagueValue;
				m_bIsCameraVague = false;
			}
		}

		// This and the view change above both write fieldOfView; when both are active, this Lerp
		// is applied last in the step.
		if (m_bIsChangeFOV)
		{
			mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, m_fFOV, Time.deltaTime * 3f);
			if (Mathf.Abs(mCamera.fieldOfView - m_fFOV) < 0.05f)
			{
				m_bIsChangeFOV = false;
			}
		}

		WeatherEffectLogic();
	}
	/// <summary>
	/// Finds the world angles LookAt would give by turning the parent briefly and then restoring
	/// its euler angles, so the caller gets a target without the parent moving; needs the
	/// SmoothFollow target to be set.
	/// </summary>
	public Vector3 GetLookTargetAngle()
	{
		Vector3 curAngle = mCameraParent.transform.eulerAngles;
		mCameraParent.transform.LookAt(mSmoothFollow.pTarget.transform);
		Vector3 Angle = mCameraParent.transform.eulerAngles;
		mCameraParent.transform.eulerAngles = curAngle;
		return Angle;
	}

	public void SetIsLookAt(bool _b)
	{
		m_bIsLookTarget = _b;
	}
	

	
	public void ResetCameraPos()
	{
		mCameraParent.transform.localPosition = Vector3.zero;
		mCameraParent.transform.localEulerAngles = mCameraAngle;

		m_bStartCameraEffMove = false;
	}
	/// <summary>
	/// Eases back to the local origin and the base angles; default rate 3.
	/// </summary>
	public void ResetCameraMove(float _time = 3f)
	{
		StartCameraMove(true, Vector3.zero, true, mCameraAngle, _time);
	}

	public void StartCamereMoveAngleZ(float _z)
	{
		Vector3 angle = mCameraParent.transform.localEulerAngles;
		angle.z = _z;
		// Keeps the current x and y and eases only z, at rate 10.
		StartCameraMove(false, Vector3.zero, true, angle, 10f);
	}

	public void StartCamereMovePosY(float _y, float _timeMultiple = 1f)
	{
		Vector3 pos = mCameraParent.transform.localPosition;
		pos.y = _y;
		StartCameraMove(true, pos, false, Vector3.zero, _timeMultiple);
	}

	/// <summary>
	/// Replaces any move in progress; both targets are local to the camera parent's own parent.
	/// </summary>
	public void StartCameraMove(bool _movePos, Vector3 _pos, bool _moveAngle, Vector3 _angel, float _timeMultiple = 1f)
	{
		mCameraEffMovePos = _pos;
		mCameraEffMoveAngle = _angel;
		m_fTimeMultiple = _timeMultiple;

		m_bIsCameraMovePos = _movePos;
		m_bIsCameraMoveAngle = _moveAngle;

		m_bStartCameraEffMove = true;
	}

	public void StartSetCameraFieldView(float viewValue, float time = 1.0f)
	{
		mCameraViewValue = viewValue;
		m_fTimeMultiple = time;
		mIsChangeCameraView = true;
	}

	public void StartDoubleJumpCamera()
	{
		m_bDoubleJumpCamera = true;
		// Stores the current local height as the base that FixedUpdate adds the jump excess to.
		m_fDoubleJumpCameraY = mCameraParent.transform.localPosition.y;
	}

	public void CloseDoubleJumpCamera()
	{
		if (m_bDoubleJumpCamera)
		{
			// Starts an eased return while the follow flag is cleared, so the move branch of
			// FixedUpdate takes over.
			ResetCameraMove();
			m_bDoubleJumpCamera = false;
		}
	}
	
	public void CloseCameraMove()
	{
		m_bStartCameraEffMove = false;
	}
	
	public void StartCameraShake(CameraShakeType _type)
	{
		// While a looping speed-up shake is set, every new request is ignored until ResetShake
		// clears the type.
		if(m_cameraShakeType == CameraShakeType.SpeedUpLoop)
		{

		}
		else 
		{
			m_cameraShakeType = _type;

			switch(m_cameraShakeType)
			{
			case CameraShakeType.SpeedUp:
				// Once plays the curve a single time, here 0.25 seconds, the time of its last key.
				mCameraShake.SetData(CameraShake.PlayType.Once, new Vector3(0.45f, 0.4f, 0f), new AnimationCurve(new Keyframe(0f,0.5f), new Keyframe(0.05f,-0.45f), new Keyframe(0.12f,0.4f), new Keyframe(0.16f,-0.35f), new Keyframe(0.25f,0.3f)));
				break;
			case CameraShakeType.SpeedUpLoop:
				mCameraShake.SetData(CameraShake.PlayType.Loop, new Vector3(0.4f, 0.4f, 0f), new AnimationCurve(new Keyframe(0f,0.4f), new Keyframe(0.05f,-0.3f), new Keyframe(0.11f,0.4f), new Keyframe(0.15f,-0.3f)));
				break;
			case CameraShakeType.Blast:
				// Blast shakes rotation instead of position, scaling curve values of at most 0.5
				// by 2, so under 1 degree on x and y.
				mCameraShakeAngle.SetData(CameraShakeAngle.PlayType.Once, new Vector3(2f, 2f, 0f), new AnimationCurve(new Keyframe(0f,0.5f), new Keyframe(0.1f,-0.4f), new Keyframe(0.2f,0.3f)));
				break;
			default:
				break;
			}
		}
	}
	
	public void StartCameraVague(float _value)
	{
	}

	public void ResetCameraVague()
	{
	}
	/// <summary>
	/// 将摄像机父物体的数据返回（形式：数组）
	/// </summary>
	/// <returns>位置，欧拉角度，缩放</returns>
	public Vector3[] GetCurCameraTransformData()
	{
		// Position and angles are world-space while scale is local, matching
		// SetCameraTransformData.
		Vector3[] tmpVec = new Vector3[3];
		tmpVec[0] = mCameraParent.transform.position;
		tmpVec[1] = mCameraParent.transform.eulerAngles;
		tmpVec[2] = mCameraParent.transform.localScale;
		return tmpVec;
	}
	/// <summary>
	/// 设置摄像机父物体的数据
	/// </summary>
	/// <param name="_data">数组形式数据</param>
	public void SetCameraTransformData(Vector3[] _data)
	{
		mCameraParent.transform.position = _data[0];
		mCameraParent.transform.eulerAngles = _data[1];
		mCameraParent.transform.localScale = _data[2];
	}
	/// <summary>
	/// 设置摄像机父类位置
	/// </summary>
	public void SetCameraLocalPos(Vector3 _lPos)
	{
		// The value is applied as a world position.
		mCameraParent.transform.position = _lPos;
	}
	/// <summary>
	/// 设置摄像机父类绕y的欧拉角度
	/// </summary>
	public void SetCameralocalAngles(float _y)
	{
		Vector3 rVec = mCameraParent.transform.localEulerAngles;
		mCameraParent.transform.localEulerAngles = new Vector3(rVec.x,_y,rVec.z);
	}
	/// <summary>
	/// 设置摄像机父类绕x的欧拉角度
	/// </summary>
	public void SetCameraAnglesX(float _x)
	{
		Vector3 lEuAng = mCameraParent.transform.localEulerAngles;
		mCameraParent.transform.localEulerAngles = new Vector3(_x,lEuAng.y,lEuAng.z);
	}
	/// <summary>
	/// 当前摄像机绕欧拉角度x渐变至初始值
	/// </summary>
	/// <param name="_time">渐变的速度，默认为1</param>
	public void ReSetCameraLerpAnglesX(float _time = 1f)
	{
		Vector3 lEuAng = mCameraParent.transform.localEulerAngles;
		// One easing step only; callers must repeat it every frame to reach the initial x angle.
		lEuAng.x = Mathf.Lerp (lEuAng.x, m_fInitAngleX, Time.deltaTime * _time);
		mCameraParent.transform.localEulerAngles = lEuAng;
	}

	public void ShowSpeedLine2Eff(bool _isShow)
	{
		// Created on first use and kept; later calls only toggle it. Parented to the manager, not
		// to the camera parent.
		if(m_gSpeedLineEff2 == null)
		{
			m_gSpeedLineEff2 = SEHEffectManage.Instance.CreateEffect("UI_10002", SEHEffectType.Game);
			m_gSpeedLineEff2.transform.parent = transform;
			m_gSpeedLineEff2.transform.localPosition = Vector3.zero;
			m_gSpeedLineEff2.transform.localEulerAngles = Vector3.zero;
		}
		m_gSpeedLineEff2.SetActive(_isShow);
	}

	public void ShowSpeedLine1Eff(bool _isShow)
	{
		if(m_gSpeedLineEff == null)
		{
			// Parented to the camera parent 6.7 units ahead, so it moves with shakes and eased
			// moves.
			m_gSpeedLineEff = SEHEffectManage.Instance.CreateEffect("UI_10006", SEHEffectType.Game);
			m_gSpeedLineEff.transform.parent = mCameraParent.transform;
			m_gSpeedLineEff.transform.localPosition = new Vector3(0, 0, 6.7f);
			m_gSpeedLineEff.transform.localEulerAngles = Vector3.zero;
		}
		m_gSpeedLineEff.SetActive(_isShow);
	}
	
	public void ShowSpeedLineSmallJet(bool _isShow)
	{
		if(m_gSpeedLineSmallJet == null)
		{
			m_gSpeedLineSmallJet = SEHEffectManage.Instance.CreateEffect("EScamera_1", SEHEffectType.Game);
			m_gSpeedLineSmallJet.transform.parent = mCameraParent.transform;
			m_gSpeedLineSmallJet.transform.localPosition = new Vector3(0, -2, 15);
			m_gSpeedLineSmallJet.transform.localEulerAngles = Vector3.zero;
		}
		
		m_gSpeedLineSmallJet.SetActive(_isShow);
	}

	public void ShowSpeedLineClickJet(bool _isShow)
	{
		if(m_gSpeedLineClickJet == null)
		{
			m_gSpeedLineClickJet = SEHEffectManage.Instance.CreateEffect("EScamera_2", SEHEffectType.Game);
			m_gSpeedLineClickJet.transform.parent = mCameraParent.transform;
			m_gSpeedLineClickJet.transform.localPosition = new Vector3(0, 0, 0);
			m_gSpeedLineClickJet.transform.localEulerAngles = Vector3.zero;
		}
		
		m_gSpeedLineClickJet.SetActive(_isShow);
	}

	public void ShowSpeedLinePlane(bool _isShow)
	{
		if(m_gSpeedLinePlane == null)
		{
			m_gSpeedLinePlane = SEHEffectManage.Instance.CreateEffect("EScamera_3", SEHEffectType.Game);
			m_gSpeedLinePlane.transform.parent = mCameraParent.transform;
			m_gSpeedLinePlane.transform.localPosition = new Vector3(0, 0, 0);
			m_gSpeedLinePlane.transform.localEulerAngles = Vector3.zero;
		}
		m_gSpeedLinePlane.SetActive(_isShow);
		
	}

	public void CreateWeatherEffect(int _type)
	{
		if(m_gWeatherEffect == null)
		{
			// Only types 0 to 2 create an effect; once created, the effect is kept on later calls
			// whatever type is passed.
			switch(_type)
			{
			case 0:
				m_gWeatherEffect = SEHEffectManage.Instance.CreateEffect("EScamera_5", SEHEffectType.Game);
				break;
			case 2:
				m_gWeatherEffect = SEHEffectManage.Instance.CreateEffect("EScamera_7", SEHEffectType.Game);
				break;
			case 1:
				m_gWeatherEffect = SEHEffectManage.Instance.CreateEffect("EScamera_6", SEHEffectType.Game);
				break;
			}
			m_gWeatherEffect.transform.parent = transform;
			m_gWeatherEffect.transform.localPosition = Vector3.zero;
			m_gWeatherEffect.transform.localEulerAngles = Vector3.zero;
		}
		// Toggling off and on makes the effect's OnEnable run again on each call.
		m_gWeatherEffect.SetActive(false);
		m_gWeatherEffect.SetActive(true);

	}

	public void StartWeatherEffectLogic(int _type)
	{
		// Ignored while a previous weather timer is running.
		if( ! m_bIsWeatherEffLogic)
		{
			m_iWeatherEffType = _type;
			m_fWeatherEffTime = 0f;
			m_bIsWeatherEffLogic = true;

			if(m_iWeatherEffType == 2)
			{
				// Type 2 saves the current sky id and switches to sky 3; WeatherEffectLogic
				// restores the saved id after 50 seconds.
				localSkyid = SkyBoxLogic.Instance.GetCurIdSkyMap();
				SkyBoxLogic.Instance.SetSkyMap_Begin(3);

			}
		}
	}

	private void WeatherEffectLogic()
	{
		if(m_bIsWeatherEffLogic)
		{
			m_fWeatherEffTime += Time.deltaTime;
			// Only type 2 ever finishes; other types keep the timer running, which blocks later
			// StartWeatherEffectLogic calls.
			if(m_iWeatherEffType == 2 && m_fWeatherEffTime >= 50f)
			{
				SkyBoxLogic.Instance.SetSkyMap_Begin(localSkyid);
				
				m_bIsWeatherEffLogic = false;
			}
		}
	}

	public void ResetShake()
	{
		// Clearing the type lets StartCameraShake accept requests again after a looping shake.
		m_cameraShakeType = CameraShakeType.None;
		mCameraShake.Stop();
		mCameraShakeAngle.Stop();
	}

	public void SetCameraHeight(float _y = 0f)
	{
		pSmoothFollow.SetMomentWantedHeight();
	}

	public void SetFOV(float _fov)
	{
		m_bIsChangeFOV = true;
		m_fFOV = _fov;
	}

	public void ResetFOV()
	{
		m_bIsChangeFOV = true;
		// Eases back to the FOV read in Awake, at rate 3.
		m_fFOV = m_fCurFOV;
	}

	public void SetFar(float _far)
	{
		mCamera.farClipPlane = _far;
	}

	public void ResetFar()
	{
		mCamera.farClipPlane = m_fFarValue;
	}

	public void ResetCameraParent()
	{
		// Re-parents under the manager and restores the base local pose at once, without easing.
		pCameraParent.parent = transform;
		pCameraParent.localPosition = Vector3.zero;
		pCameraParent.localEulerAngles = mCameraAngle;
	}
	public void ColWallShake()
	{
	}
}
