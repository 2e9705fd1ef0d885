/*
 * Controls a monster prop that Init hides and StartAni shows, and that, once in the Die behaviour,
 * spins and flies off. FixedUpdate runs Logic on every physics step and reads the player from
 * SEHCharacterManager; Logic does nothing while there is no player. SetMonsterBehaviour resets the
 * status timer on each change. When it enters Die it rolls a random fling direction and hides the
 * effect objects. The object switches itself off once the player is more than 20 units past it in
 * z, or, while dying, more than 100 units away.
 */
using System;
using UnityEngine;

public class AiSimplenessLogic : PropBase
{
	private MonsterBehaviour mBehaviour = MonsterBehaviour.Stand;

	/// <summary>
	/// The sentinel (−1,−1,−1) means the model's starting rotation has not been captured yet; Init
	/// records it once and restores it on each later Init, undoing the death spin.
	/// </summary>
	private Vector3 m_initAngle = new Vector3(-1f, -1f, -1f);

	private float[] m_fTriggerDis = new float[]
	{
		40f,
		52f,
		60f,
		68f,
		76f,
		84f,
		92f
	};

	private float[] m_fMoveSpeed = new float[]
	{
		14f,
		16f,
		18f,
		22f,
		24f,
		24f,
		26f
	};

	private float m_fGroundAngel;

	private bool m_bIsGround;

	private CharacterController mController;

	private Vector3 mCurVelocity;

	private float m_fStatusTime;

	private GameObject mModelObj;

	private Animation mModelAnim;

	private bool m_bIsResetModelRot;

	private Vector3 mDieDir;

	private float m_fDieSpeed;

	private GameObject m_scareEff;

	private int m_iTriggerCount;

	private GameObject m_showEff;

	private GameObject mObjHit;

	private float m_fIdleTime;

	private float m_fIdleRandTime;

	public AiSimplenessLogic()
	{
	}

	
	public override void Init()
	{
		base.Init();
		// The controller and the EScene_01_038 child are looked up only on the first Init; later
		// Init calls reuse the cached references.
		if (this.mController == null)
		{
			this.mController = base.transform.GetComponent<CharacterController>();
			this.m_showEff = base.transform.Find("EScene_01_038").gameObject;
		}
		// The model is the first child of the first child, and it is looked up again on every
		// Init.
		this.mModelObj = base.transform.GetChild(0).GetChild(0).gameObject;
		if (Vector3.Distance(this.m_initAngle, new Vector3(-1f, -1f, -1f)) == 0f)
		{
			this.m_initAngle = this.mModelObj.transform.eulerAngles;
		}
		this.mModelObj.transform.eulerAngles = this.m_initAngle;
		// Leaves a Die state from earlier use so that Logic stops spinning the model; the call
		// does nothing if the behaviour is already Run.
		this.SetMonsterBehaviour(MonsterBehaviour.Run);
		this.m_showEff.SetActive(false);
		this.mModelObj.SetActive(false);
		// The EScene_02_033 child is optional: if it is missing, reading gameObject throws, and
		// the catch leaves mObjHit null for the null checks that follow.
		try
		{
			this.mObjHit = base.transform.FindChild("EScene_02_033").gameObject;
			this.mObjHit.SetActive(false);
		}
		catch (Exception)
		{
			this.mObjHit = null;
		}
	}

	public override void StartAni()
	{
		this.mModelObj.SetActive(true);
		this.m_showEff.SetActive(true);
		if (this.mObjHit != null)
		{
			// The hit child is shown only when the selected level is 5 or 99.
			if (RCPlayerData.Instance.pCurSelectLevel == 5 || RCPlayerData.Instance.pCurSelectLevel == 99)
			{
				this.mObjHit.SetActive(true);
			}
			else
			{
				this.mObjHit.SetActive(false);
			}
		}
	}

	protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateState(deltaTime, pos, state, section);
	}

	private void FixedUpdate()
	{
		this.Logic();
	}

	private void Logic()
	{
		UserCtl pPlayer = SEHCharacterManager.Instance.pPlayer;
		if (pPlayer == null)
		{
			return;
		}
		if (this.mBehaviour == MonsterBehaviour.Die)
		{
			// Each step while dying, the model turns 20 degrees about z and the root moves 100 ×
			// 0.02 = 2 units along the fling direction, overriding the 50 that was set on entering
			// Die.
			this.mModelObj.transform.Rotate(Vector3.forward * 20f);
			this.m_fDieSpeed = 100f;
			base.transform.Translate(Quaternion.Euler(this.mDieDir) * Vector3.forward * this.m_fDieSpeed * 0.02f);
			if (Vector3.Distance(pPlayer.transform.position, base.transform.position) > 100f)
			{
				base.gameObject.SetActive(false);
			}
		}
		// This check runs in every behaviour, dying or not.
		if (pPlayer.transform.position.z - base.transform.position.z > 20f)
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Grounded only if a layer 13 or 18 surface lies between 0.3 and 0.5 units above the pivot
	/// (the ray starts 0.5 up and is 0.2 long); the method only ever sets the flag and never clears
	/// it.
	/// </summary>
	private void RayCheckGround()
	{
		RaycastHit[] array = Physics.RaycastAll(base.transform.position + new Vector3(0f, 0.5f, 0f), Vector3.down, 0.2f);
		foreach (RaycastHit raycastHit in array)
		{
			if (raycastHit.transform.gameObject.layer == 13 || raycastHit.transform.gameObject.layer == 18)
			{
				this.m_bIsGround = true;
				break;
			}
		}
	}

	/// <summary>
	/// Slope angle is 90 × the hit normal's z, so a normal z of 0.2 gives 18. A flat or
	/// backward-facing normal gives 0 or less, is reset to 0, and does not mark grounded.
	/// </summary>
	private void RayCheckSlope()
	{
		RaycastHit[] array = Physics.RaycastAll(base.transform.position + new Vector3(0f, 0.5f, 0f), Vector3.down, 1f);
		foreach (RaycastHit raycastHit in array)
		{
			if (raycastHit.transform.gameObject.layer == 13)
			{
				this.m_fGroundAngel = 90f * raycastHit.normal.z;
				if (this.m_fGroundAngel > 180f || this.m_fGroundAngel < 0f)
				{
					this.m_fGroundAngel = 0f;
				}
				if (this.m_fGroundAngel < 180f && this.m_fGroundAngel > 0f)
				{
					this.m_bIsGround = true;
					break;
				}
			}
		}
	}

	private void IdleAnimLogic()
	{
	}

	public void SetMonsterBehaviour(MonsterBehaviour _behaviour)
	{
		// Setting the current behaviour again does nothing, so the timer and Die's random
		// direction are not rolled again.
		if (this.mBehaviour == _behaviour)
		{
			return;
		}
		this.m_fStatusTime = 0f;
		this.mBehaviour = _behaviour;
		switch (this.mBehaviour)
		{
		case MonsterBehaviour.None:
			break;
		case MonsterBehaviour.Stand:
			break;
		case MonsterBehaviour.Idle:
			break;
		case MonsterBehaviour.Run:
			break;
		case MonsterBehaviour.Die:
			this.m_fDieSpeed = 50f;
			this.m_showEff.SetActive(false);
			// Pitch is a random −5 to −10 degrees and yaw a random value between −25 and 25; Logic
			// uses them to turn the forward fling.
			this.mDieDir = new Vector3(-UnityEngine.Random.Range(5f, 10f), UnityEngine.Random.Range(25f, -25f), 0f);
			if (this.mObjHit != null)
			{
				this.mObjHit.SetActive(false);
			}
			break;
		case MonsterBehaviour.Scare:
			break;
		default:
			return;
		}
	}

	private void ActiveScareEff(bool _active)
	{
	}
}
