/*
 * Drives a forward-running player through a CharacterController. Update runs Logic every frame,
 * which moves the player forward at a speed set by level plus any active boosts, applies falling,
 * and eases x toward the target set by LRMove. Collisions reported to TriggerEnter either kill the
 * player or start a boost. Death hides the model, shows an effect and opens a revive panel a
 * second later, and Revive restores the player. SetPassGame makes the player slow to a stop and
 * then swaps the game panel for the end panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MoveBallPlayer : MonoBehaviour {

	public ZALTARIOCharacterSkill pCharacterSkill
	{
		get {return m_characterSkill;}
	}
	
	/// <summary>
	/// Base forward speeds in units per second, indexed by level ID in InitSpeed.
	/// </summary>
	protected float[] m_fAryStarSpeed = new float[]{40,41,42,43,44};
	protected ZALTARIOCharacterSkill m_characterSkill;
	protected Animation m_anim;
	protected Transform m_model;
	protected Transform m_dieEff;

	private CharacterController m_characterController;
	private bool m_bIsGround = false;

	protected float m_fSpeed;
	/// <summary>
	/// Boost speeds added to m_fSpeed while the matching timer runs. Both boosts can stack; for
	/// example, 40 + 25 + 3 = 68.
	/// </summary>
	private float m_fAccSpeed = 25;
	private float m_fAccSpeed2 = 3;

	private float m_fCurAddSpeedDis = 0;
	private int m_iAddSpeedID = 0;
	private float[] m_fAryAddSpeedDis = new float[]{500f,600f,700f};

	private float[] m_fAryAddSpeed = new float[]{3,4,5};
	private float[] m_fRunDisAddSpeed = new float[]{500f,500f,600};

	protected bool m_bIsAcc = false;
	protected float m_fAccTime = 0;
	protected bool m_bIsAcc2 = false;
	protected float m_fAccTime2 = 0;
	private float m_fLRMoveValueX = 0;

	public bool pIsStartRun {get;private set;}

	/// <summary>
	/// Creates the skill object if Awake has not yet done so, then passes the inverse of the flag
	/// to Stop.
	/// </summary>
	public void SetIsStartRun(bool _b)
	{
		pIsStartRun = _b; 

		if(m_characterSkill == null)
		{
			m_characterSkill = new ZALTARIOCharacterSkill();
		}

		if(pIsStartRun)
		{
			m_characterSkill.Stop(false);
		}
		else
		{
			m_characterSkill.Stop(true);
		}
	}

	protected Text m_rankText;
	public int pRankNum = 0;
	/// <summary>
	/// Starts at -1 so that the first RefreshRankText writes the label even when pRankNum is 0.
	/// </summary>
	private int m_lastRankNum = -1;

	private bool m_bIsShield = false;
	/// <summary>
	/// Set to 1 during the half-second grace period after a shield absorbs a hit; Die returns early
	/// while it is 1.
	/// </summary>
	private int m_iShieldCount = 0;
	protected bool m_bIsDie = false;
	public bool pIsDie{get{return m_bIsDie;}}

	/// <summary>
	/// Holds a per-frame displacement, not a per-second velocity: z is recomputed as speed times
	/// deltaTime, and the whole vector is passed to CharacterController.Move.
	/// </summary>
	private Vector3 m_curVelocity = Vector3.zero;

	private float m_fCurDis = 0;
	public float pCurDis{get{return m_fCurDis;}}
	
	protected bool m_bIsPassGame = false;

	protected bool m_bIsEnd = false;
	

	private void Awake()
	{
		if(m_characterSkill == null)
		{
			m_characterSkill = new ZALTARIOCharacterSkill();
		}
	}

	// Use this for initialization
	private void Start ()
	{
		Init();
	}
	
	/// <summary>
	/// Expects child objects named Text, Model and DieEff. If any of them is missing, the lookup
	/// returns null and this method throws when it uses the result. A missing Animation on Model
	/// leaves m_anim null, which MoveLogic checks for.
	/// </summary>
	protected virtual void Init()
	{
		m_characterController = GetComponent<CharacterController>();
		m_rankText = transform.Find("Text").GetComponent<Text>();
		m_model = transform.Find("Model");
		m_dieEff = transform.Find("DieEff");
		m_dieEff.gameObject.SetActive(false);
		m_anim = m_model.GetComponent<Animation>();
		m_bIsShield = false;
		m_bIsEnd = false;
	}

	/// <summary>
	/// IDs past the end are clamped to the last entry; for example, 7 gives index 4 and speed 44.
	/// Negative IDs are not clamped, and indexing with one throws.
	/// </summary>
	public void InitSpeed(int _levelID)
	{
		if(_levelID >= m_fAryStarSpeed.Length)
		{
			_levelID = m_fAryStarSpeed.Length - 1;
		}
		
		m_fSpeed = m_fAryStarSpeed[_levelID];
	}

	private void FixedUpdate()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
		Logic();
		
		// The J key calls SetPassGame(true) directly, whatever state the player is in.
		if(Input.GetKeyDown(KeyCode.J))
		{
			SetPassGame(true);
		}
	}

	protected virtual void Logic()
	{
		// The rank label refreshes before the start and end checks, so it updates even before
		// running starts or after the end.
		RefreshRankText();

		if(!pIsStartRun){return;}

		if(m_bIsEnd){return;}

		if (!m_bIsDie) {
			MoveLogic ();
			MoveBallCamera.Instance.ActiveSpeedLine (!m_bIsPassGame);
		}
		else{
			MoveBallCamera.Instance.ActiveSpeedLine (false);
		}

		
		Vector3 pos = transform.position;
		// This x easing still runs while the player is dead. The lerp factor is deltaTime times
		// 50: at 60 fps it is about 0.83, closing most of the gap in one frame. Mathf.Lerp clamps
		// the factor to 1, so at 50 fps or slower x snaps straight to the target.
		pos.x = Mathf.Lerp (pos.x, m_fLRMoveValueX, Time.deltaTime * 50);
		transform.position = pos;
	}

	protected void RefreshRankText()
	{
		if (m_bIsDie) {
			m_rankText.gameObject.SetActive (false);
		} else {
			m_rankText.gameObject.SetActive (true);

			// The label text is rewritten only when the rank changes.
			if (m_lastRankNum != pRankNum) {
				m_lastRankNum = pRankNum;
				m_rankText.text = pRankNum.ToString () + "名";
			}
		}
	}

	protected void MoveLogic()
	{
		

		// Falling builds up while airborne: y drops by 2 * deltaTime each frame and resets to 0
		// once SetGround(true) arrives. m_bIsJumpModel makes JumpDown play only on the first
		// grounded frame after being airborne.
		if(m_bIsGround)
		{
			m_curVelocity.y = 0;
			if (m_bIsJumpModel) {
				if(m_anim != null)
				m_anim.Play("JumpDown");
				m_bIsJumpModel = false;
			}
		}
		else
		{
			m_curVelocity.y -= 2 * Time.deltaTime;
			if(m_curVelocity.y >= 2)
			{
				m_curVelocity.y = 2;
			}
			m_bIsJumpModel = true;
		}

		float acc = 0;
		// A boost still adds its speed on the frame its timer runs out, because acc is added
		// before the timer check.
		if(m_bIsAcc2)
		{
			acc += m_fAccSpeed2;
			m_fAccTime2 -= Time.deltaTime;
			if(m_fAccTime2 <= 0)
			{
				SetAcc2(false);
			}
		}

		if(m_bIsAcc)
		{
			acc += m_fAccSpeed;
			m_fAccTime -= Time.deltaTime;
			if(m_fAccTime <= 0)
			{
				SetAcc(false);
			}
		}

		if(m_bIsPassGame)
		{
			// The slowdown is applied per frame. From 40 units per second at 60 fps, z starts near
			// 0.667 and drops by about 0.0083 each frame, reaching 0 after about 80 frames (1.3
			// s). m_bIsEnd then stops all further movement in Logic.
			m_curVelocity.z -= 0.5f * Time.deltaTime;
			if(m_curVelocity.z <= 0)
			{
				m_bIsEnd = true;
				m_curVelocity.z = 0;
				UIManager.Instance.CreateAndGetUIPage<MBGamePanel>().Hide();
				UIManager.Instance.CreateAndGetUIPage<MBEndPanel>().Show();
				
			}
		}
		else
		{
			m_curVelocity.z = (m_fSpeed + acc) * Time.deltaTime;
		}

		

		// Adds the requested z displacement rather than the distance Move actually covered, so a
		// blocked move still counts toward pCurDis.
		m_fCurDis += m_curVelocity.z;
		

		m_characterController.Move(m_curVelocity);
	}

	private bool m_bIsJumpModel = false;

	public float GetMoveSpeed()
	{
		return m_fSpeed;
	}

	public void SetGround(bool _b)
	{
		m_bIsGround = _b;
	}
	
	public virtual void SetAcc(bool _b)
	{
		m_bIsAcc = _b;
		if(m_bIsAcc)
		{
			// Each pad restarts the boost at three seconds rather than adding to the remaining
			// time; the sound plays only when the boost starts.
			m_fAccTime = 3;
			ZALTARIOAudioManager.Instance.PlayAudio("speed up",false,true,AudioType.Sound);
		}
	}

	public void SetAcc2(bool _b)
	{
		m_bIsAcc2 = _b;
		if(m_bIsAcc2)
		{
			// Restarts at three seconds, as SetAcc does, but plays no sound.
			m_fAccTime2 = 3;
		}
	}

	public void LRMove(float _x)
	{
		// Input while dead is dropped, so the target x keeps its last value.
		if(m_bIsDie){return;}
		m_fLRMoveValueX = _x;
	}

	/// <summary>
	/// Casts one unit straight down; a hit on any layer other than RayGround counts as not
	/// grounded.
	/// </summary>
	private bool RayCheckGround()
	{
		RaycastHit hit;
		if(Physics.Raycast(transform.position,Vector3.down,out hit,1))
		{
			if(hit.transform.gameObject.layer == (int)Layers.RayGround)
			{
				return true;
			}
		}

		return false;
	}

	public void TriggerEnter(Collider other)
	{
		if(other.transform.gameObject.layer == (int)Layers.Barricades)
		{
			Die();
		}
		else if(other.transform.gameObject.layer == (int)Layers.RayBox)
		{
			
			// RayBox hits tagged Slow start the secondary boost; any other tag starts the main
			// boost.
			if(other.transform.tag == "Slow")
			{
				SetAcc2(true);
			}
			else
			{
				SetAcc(true);
			}
		}
	}

	/// <summary>
	/// A shield absorbs one barricade hit. Collisions between layer 12 and Barricades are switched
	/// off, and DelayShieldReset turns them back on after 0.5 s. The error log runs in both
	/// branches, including after a shielded hit.
	/// </summary>
	protected virtual void Die()
	{
		if(m_bIsDie || m_iShieldCount == 1){return;}

		if(m_bIsShield)
		{
			Physics.IgnoreLayerCollision(12,(int)Layers.Barricades,true);
			m_bIsShield = false;

			StartCoroutine(DelayShieldReset());
		}
		else
		{
			m_bIsDie = true;
			StartCoroutine(DelayShowRevivePanel());

			m_model.gameObject.SetActive(false);
				
			m_dieEff.gameObject.SetActive(true);
			m_characterSkill.Stop(true);
			m_characterSkill.Dead(true);

			ZALTARIOAudioManager.Instance.PlayAudio("death",false,true,AudioType.Sound);
		}

		Debug.LogError("死亡");
	}

	IEnumerator DelayShieldReset()
	{
		m_iShieldCount = 1;
		yield return new WaitForSeconds(0.5f);
		m_iShieldCount = 0;

		Physics.IgnoreLayerCollision(12,(int)Layers.Barricades,false);
	}

	IEnumerator DelayShowRevivePanel()
	{
		// The revive panel opens one second after death.
		yield return new WaitForSeconds(1);
		UIManager.Instance.CreateAndGetUIPage<MBRevivePanel>().Show();
	}

	private void PromoteSpeed()
	{
	}

	/// <summary>
	/// Puts the player at x = 0, 10 units further along z. Logic keeps easing x toward the last
	/// LRMove target, so x = 0 holds only until the easing pulls the player back.
	/// </summary>
	public void Revive()
	{
		m_bIsDie = false;
		
		Vector3 pos = transform.position;
		pos.x = 0;
		pos.z += 10;
		transform.position = pos;

		m_model.gameObject.SetActive(true);
		m_dieEff.gameObject.SetActive(false);
		m_characterSkill.Stop(false);
		m_characterSkill.Dead(false);
	}

	public void SetPassGame(bool _b)
	{
		m_bIsPassGame = _b;
		// Logic also passes !m_bIsPassGame each frame, so the speed lines stay off while passing.
		// Calling this with false lets them return on the next frame.
		MoveBallCamera.Instance.ActiveSpeedLine(false);
	}
}
