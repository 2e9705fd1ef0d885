/*
 * Fires projectiles from a fire point given in the character's local space. RequestFire casts rays
 * forward, aiming first at an "ItemMonster"-tagged hit on layer 19 and otherwise at a hit on layer
 * 15, which it targets 8 units above. It then spawns the fire effect inactive and enables it 0.2 s
 * later. Each shot sets a one-second lock that Update clears, which throttles the firing rate.
 * Init must run before RequestFire, since it supplies the runner, data and fire position.
 * ActiveFireModel sets the flag that gates UniqueSkillMode and, in level 99, toggles guide
 * invincibility.
 */
using UnityEngine;
using System.Collections;

public class SEHCharacterAtk : MonoBehaviour
{
	#region 动态变量
	private SEHRunner mSEH;
	private SEHCharacterSki mSEHSki;
	private SEHCharacterEft mSEHEft;
	private SEHCharacterData mCharacterData;

	private Transform mTrans;

	private bool m_bIsFireModel;
	/// <summary>
	/// Set by each shot and cleared by Update after one second; RequestFire does nothing while it
	/// is set.
	/// </summary>
	private bool m_bIsLockFireBoss;

	private float m_fFireBossTime;

	private Vector3 mPosFire;
	/// <summary>
	/// Flipped on each shot, so PlayShootAni receives true and false alternately.
	/// </summary>
	private bool mIsLoopAtkAni;
	#endregion

	public bool pIsFireModel
	{
		get{ return m_bIsFireModel; }
	}

	void Awake()
	{
		mTrans = transform;
	}

	#region Public
	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="seh">Seh.</param>
	/// <param name="ski">Ski.</param>
	/// <param name="eft">Eft.</param>
	/// <param name="data">Data.</param>
	public void Init(SEHRunner seh, SEHCharacterSki ski, SEHCharacterEft eft, SEHCharacterData data)
	{
		mSEH = seh;
		mSEHSki = ski;
		mSEHEft = eft;
		mCharacterData = data;
		mPosFire = mCharacterData.GetFirePos;
	}
	/// <summary>
	/// 开启或者关闭火焰模式
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void ActiveFireModel(bool value)
	{
		m_bIsFireModel = value;

		if(mSEHSki == null)
		{
			return;
		}

		if(value)
		{
			// Only in level 99: enabling requires pIsFirstEndless to be false, while disabling
			// requires it to be true.
			if(RCPlayerData.Instance.pIsFirstEndless == false && RCPlayerData.Instance.pCurSelectLevel == 99)
			{
				mSEHSki.ActiveGuideInvincible(true);
			}
		}
		else
		{
			if(RCPlayerData.Instance.pIsFirstEndless == true && RCPlayerData.Instance.pCurSelectLevel == 99)
			{
				mSEHSki.ActiveGuideInvincible(false);
			}
		}
	}
	/// <summary>
	/// 不处于保护状态下发射
	/// </summary>
	public void RequestFire()
	{
		if(m_bIsLockFireBoss == true)
		{
			return;
		}

		AutoFire();
	}
	#endregion

	#region Private
	private void Update()
	{
		if(m_bIsLockFireBoss == true)
		{
			m_fFireBossTime += Time.deltaTime;

			// The timer restarts at zero, so the lock lasts about one second of game time at any
			// frame rate.
			if(m_fFireBossTime >= 1f)
			{
				m_fFireBossTime = 0f;
				m_bIsLockFireBoss = false;
			}
		}
	}
	/// <summary>
	/// 自动发射
	/// </summary>
	private void AutoFire()
	{
		Vector3 point = mTrans.TransformPoint(mPosFire);

		// The mask 1 << 19 selects layer 19 only. All hits within 100 units are scanned, and the
		// first tagged one fires without a target position.
		RaycastHit[] hits = Physics.RaycastAll(point, mTrans.forward, 100f, 1 << 19);
		for(int i = 0, imax = hits.Length; i < imax; ++i)
		{
			if(hits[i].collider.gameObject.tag.Equals("ItemMonster"))
			{
				CreateFireball(Vector3.zero);
				return;
			}
		}

		RaycastHit hit;
		// Only if no monster is found: the first hit within 150 units on layer 15 gets a shot
		// aimed at its position raised by 8 on y.
		if(Physics.Raycast(point, mTrans.forward, out hit, 150f, 1 << 15))
		{
			Vector3 hitPos = hit.transform.position;
			hitPos.y += 8f;
			CreateFireball(hitPos, true);
			return;
		}
	}
	/// <summary>
	/// 创建火球
	/// </summary>
	/// <param name="pos">Position.</param>
	private void CreateFireball(Vector3 pos, bool isBoss = false)
	{
		// The lock is set before spawning, so a failed spawn still blocks firing for a second.
		m_bIsLockFireBoss = true;

		mIsLoopAtkAni = !mIsLoopAtkAni;
		mSEH.PlayShootAni(mIsLoopAtkAni);

		string fName = mCharacterData.pFireEftName;
		Transform fTran = GameSpawnManager.Instance.SpawnEffect(fName, "Prefabs/GameScene/Prop/" + fName);

		if(fTran == null)
		{
			Debug.LogError("Fire Ball is Null");
			return;
		}

		GameObject go = fTran.gameObject;
		// The effect stays inactive at the world-space fire point until the delayed coroutine
		// enables it.
		go.SetActive(false);
		go.transform.position = mTrans.TransformPoint(mPosFire);

		SEHPlayerFireBase fire = go.GetComponent<SEHPlayerFireBase>();

		if(isBoss == true)
		{
			// Only boss shots receive a target position.
			fire.SetDirPos(pos);
		}

		// The coroutine runs on GameInterface, so it belongs to that object rather than this one.
		GameInterface.Instance.StartCoroutine(DealyActiveFire(go));
	}

	private IEnumerator DealyActiveFire(GameObject go)
	{
		yield return new WaitForSeconds(0.2f);
		// Unity's null check also covers an object destroyed during the 0.2 s wait.
		if(go != null)
		{
			go.SetActive(true);

			SEHAudioManager.Instance.PlayAudio("player_atk", false, true);
		}
	}

	/// <summary>
	/// 玩家技能
	/// </summary>
	public void UniqueSkillMode()
	{
		// The unique skill can only start while fire mode is on.
		if(m_bIsFireModel == false)
		{
			return;
		}

		if(mSEHEft != null)
		{
			mSEHEft.ActiveUniqueSkill();
		}
	}
	#endregion
}
