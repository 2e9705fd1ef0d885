/*
 * Tracks the timed power-ups, role skills and rocket flight of one running character, and switches
 * each on and off together with its visual effect, sound, animation and camera changes. Init
 * stores the collaborators, creates the hidden rocket object and computes all durations through
 * GetSkiTime. After that, Update advances each active timer, ends expired skills and rebuilds the
 * curSkill bit mask in SkillCommunity, while FixedUpdate steps the rocket through Idle, Jump, Down
 * and End. Each skill listed in EClearSkill is switched off through ClearInfoData and its Reset*
 * method. Prop shield, magnet, double coin and rocket also keep a SkiOrderInfo in a linked list,
 * and the last entry of that list feeds GetEPSO and pTimerLeftPercent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SEHCharacterSki : MonoBehaviour {

	/// <summary>
	/// Cached in Awake. Init calls FindChild on it, so Awake must have run before Init.
	/// </summary>
	private Transform mTrans;

	/** 接口相关 */
    private SEHRunner mSEH;
    /// <summary>
    /// Every call made on mSEHEft is wrapped in a null check, so effects are simply skipped when
    /// none was passed to Init.
    /// </summary>
    private SEHCharacterEft mSEHEft;
    private SEHCharacterCol mSEHCol;
    private SEHCharacterAni mSEHAni;

	/** 模型 */
	private Transform mTransModel;

    /** 属性字段 */
    private int mRoleId;

	/** 普通技能相关 */
	private bool mIsInvincible = false;
	/// <summary>
	/// Counts up while normal invincibility is on. Activating does not reset it; only
	/// ResetNormalInvincible zeroes it.
	/// </summary>
	private float mInvincibleTimer = 0f;
	private bool mIsShield = false;
	private float mShieldTimer = 0f;
	private bool mIsPropMagnet = false;
	private float mPropMagnetTimer = 0f;
	private bool mIsSpeedUp = false;
	private float mSpeedUpTimer = 0f;
	private bool mIsPropDoubleCoin = false;
	private float mPropDoubleCoinTimer = 0f;

    /// <summary>
    /// Rate factor for the Idle lerp in FixedUpdate. A larger value moves and turns the rocket
    /// toward its target faster each tick.
    /// </summary>
    private float mAircraftTimer = 6f;

    /** 角色技能相关 */
    private bool mIsCharge = false;
    /// <summary>
    /// Role skill timers are compared against the shared mRoleSkillTime, except the adsorb timer,
    /// which has a fixed limit in Update.
    /// </summary>
    private float mChargetTimer = 0f;
    private bool mIsRoleShield = false;
    private float mRoleShieldTimer = 0f;
    private bool mIsRoleMagnet = false;
    private float mRoleMagnetTimer = 0f;
    private bool mIsAdsorb = false;
    private float mAdsorbTimer = 0f;
    private bool mIsDoubleJump = false;
    private float mDoubleJumpTimer = 0f;
    private bool mIsRoleDoubleCoin = false;
    private float mRoleDoubleCoinTimer = 0f;

    /** 辅助性技能相关 */
    private bool mIsSpeedUpInvincible = false;
    /// <summary>
    /// Any value other than None counts as invincible, both in SkillCommunity and in
    /// IsInvisibleStatue.
    /// </summary>
    private EGuideMode mEGuideMode = EGuideMode.None;
    private bool mIsMagnet = false;
    private float mMagnetTimer = 0f;
    private bool mIsDownSpeedUp = false;
    private float mDownSpeedUpTimer = 0f;

    /// <summary>
    /// Keeps insertion order. Pushing a type that is already present returns the existing entry
    /// without moving it.
    /// </summary>
    private LinkedList<SkiOrderInfo> mLinkListEPSO = new LinkedList<SkiOrderInfo>();///< 所有显示的技能特效次数信息

    private RCPlayerData pd;
    /** 获取玩家数据 */
    private void GetSkiTime()
    {
        // Computes every duration once and caches it in fields, so later changes to player data
        // are not seen until this runs again. For each prop skill, the pet bonus applies only when
        // CurPetid is not 0 and one of the first two '|' fields of that pet's PetSkillId entry
        // matches the skill's code. Codes are "1" speed-up, "2" magnet, "3" rocket, "4" shield and
        // "5" double coin, and each reads its own field of the pet's SPetSkillBuf entry. Pet lists
        // are indexed with CurPetid - 1.
        pd = RCPlayerData.Instance;

        // Multiplier applied to every duration except speed-up. Example: rankBuffer[level] of 0.2
        // gives 1.2, so an effect time of 10 becomes 12.
        float levelOffset = 1.0f;
        // Only roles whose bufferType is 2 get the level bonus; every other role keeps a
        // multiplier of 1.
        if (ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].bufferType == 2)
        {
            int level = pd.GetRoleLevel(mRoleId);
           float skillLongOffset = ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].rankBuffer[level];
            levelOffset = levelOffset + skillLongOffset;
        }

        // The effect time read here becomes mSuperEffectTime, the speed-up duration checked in
        // Update. Unlike the other durations, it is not multiplied by levelOffset.
        UpgradeBase upgradeBase = pd.GetUpgradeBase(20012);
        if (pd.CurPetid != 0)
        {
            if (pd.PetSkillId[pd.CurPetid - 1].Split('|')[0] == "1" || pd.PetSkillId[pd.CurPetid - 1].Split('|')[1] == "1")
            {
                if (pd.PetSkillId != null)
                {
                    // Field 0 of the pet's buff string is added directly. Example: effect time 8
                    // plus "2" gives 10.
                    mSuperEffectTime = upgradeBase.GetEffectTime() + float.Parse(pd.SPetSkillBuf[pd.CurPetid - 1].Split('|')[0]);
            }
            else
            {
                mSuperEffectTime = upgradeBase.GetEffectTime();
            }
             }
             else
             {
                    mSuperEffectTime = upgradeBase.GetEffectTime();
                   
             }
        }
        else
        {
            mSuperEffectTime = upgradeBase.GetEffectTime();
        }

        // This upgrade's effect time becomes the prop double-coin duration. Pet code "5" adds
        // field 4.
        upgradeBase = pd.GetUpgradeBase(20016);
        if (pd.CurPetid != 0)
        {
            if (pd.PetSkillId[pd.CurPetid - 1].Split('|')[0] == "5" || pd.PetSkillId[pd.CurPetid - 1].Split('|')[1] == "5")
            {
                if (pd.PetSkillId != null)
                {
                    // The pet bonus is added after scaling, so it is not multiplied. Example: 10 *
                    // 1.2 + "3" = 15.
                    mDoubleCoinEffectTime = (upgradeBase.GetEffectTime() * levelOffset) + float.Parse(pd.SPetSkillBuf[pd.CurPetid - 1].Split('|')[4]);
            }
            else
            {
                mDoubleCoinEffectTime = upgradeBase.GetEffectTime() * levelOffset;
             
            }
            
            }
            else
            {
                mDoubleCoinEffectTime = upgradeBase.GetEffectTime() * levelOffset;
            }
        }
        else
        {
            mDoubleCoinEffectTime = upgradeBase.GetEffectTime() * levelOffset;
            
        }

        // This upgrade's effect time becomes the prop magnet duration. Pet code "2" adds field 1.
        upgradeBase = pd.GetUpgradeBase(20001);
        if (pd.CurPetid != 0)
        {
            if (pd.PetSkillId[pd.CurPetid - 1].Split('|')[0] == "2" || pd.PetSkillId[pd.CurPetid - 1].Split('|')[1] == "2")
            {
                if (pd.PetSkillId != null && pd.CurPetid != 0)
                {
                    mMagentEffectTime = (upgradeBase.GetEffectTime() * levelOffset) + float.Parse(pd.SPetSkillBuf[pd.CurPetid - 1].Split('|')[1]);
            }
            else
            {
                mMagentEffectTime = upgradeBase.GetEffectTime() * levelOffset;
             }
            }
            else
            {
                mMagentEffectTime = upgradeBase.GetEffectTime() * levelOffset;
                
            }
        }
        else
        {
            mMagentEffectTime = upgradeBase.GetEffectTime() * levelOffset;
        }

        // This upgrade's effect time becomes the rocket flight time checked in the Jump state of
        // FixedUpdate. Pet code "3" adds field 2.
        upgradeBase = pd.GetUpgradeBase(20017);
        if (pd.CurPetid != 0)
        {
            if (pd.PetSkillId[pd.CurPetid - 1].Split('|')[0] == "3" || pd.PetSkillId[pd.CurPetid - 1].Split('|')[1] == "3")
            {
                if (pd.PetSkillId != null && pd.CurPetid != 0)
                {
                    mRockectTime = (upgradeBase.GetEffectTime() * levelOffset) + float.Parse(pd.SPetSkillBuf[pd.CurPetid - 1].Split('|')[2]);
            }
            else
            {
                mRockectTime = upgradeBase.GetEffectTime() * levelOffset;
                }
            }
            else
            {
                mRockectTime = upgradeBase.GetEffectTime() * levelOffset;
                
            }
        }
        else
        {
            mRockectTime = upgradeBase.GetEffectTime() * levelOffset;
        }

        // This upgrade's effect time becomes the prop shield duration. Pet code "4" adds field 3.
        upgradeBase = pd.GetUpgradeBase(20002);
        if (pd.CurPetid != 0)
        {
            if (pd.PetSkillId[pd.CurPetid - 1].Split('|')[0] == "4" || pd.PetSkillId[pd.CurPetid - 1].Split('|')[1] == "4")
            {
                if (pd.PetSkillId != null && pd.CurPetid != 0)
                {
                    mShieldTime = (upgradeBase.GetEffectTime() * levelOffset) + float.Parse(pd.SPetSkillBuf[pd.CurPetid - 1].Split('|')[3]);
            }
            else
            {
                mShieldTime = upgradeBase.GetEffectTime() * levelOffset;
                }
            }
             else
             {
                mShieldTime = upgradeBase.GetEffectTime() * levelOffset;
             
             }
        }
        else
        {
            mShieldTime = upgradeBase.GetEffectTime() * levelOffset;
        }

        //射击角色技能时间--获取（时间到射击角色技能）
        if (pd.SPetSkillBuf.Count > 0 && pd.CurPetid != 0)
        {
            // This branch checks only that a pet is selected and the buff list is non-empty; it
            // does not check the pet's skill codes. The config skill time at getSkillLevel gets
            // field 5 added as an integer. Example: 8 + "2" = 10.
            mRoleSkillTime = ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].skillTime[ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].getSkillLevel] + int.Parse(pd.SPetSkillBuf[pd.CurPetid - 1].Split('|')[5]);

        }
        else
        {
            mRoleSkillTime = ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].skillTime[ConfigDataT<RCRoleInfoData>.dataMap[mRoleId].getSkillLevel];

        }
    }

    /// <summary>
    /// Durations filled by GetSkiTime. Timers accumulate Time.deltaTime and are compared against
    /// these values, and the remaining fraction is found by dividing by them.
    /// </summary>
    private float mSuperEffectTime;
    private float mMagentEffectTime;
    private float mRockectTime;
    private float mShieldTime;
    private float mDoubleCoinEffectTime;
    private float mRoleSkillTime;
    private float mCurTimeRoleSkill;
    /// <summary>
    /// Elapsed time of the running role skill. It is set to 0 when a role skill starts and to
    /// mRoleSkillTime when one ends, so it reads as full once the skill is over.
    /// </summary>
    public float pCurTimeRoleSkill { get { return mCurTimeRoleSkill; } set { mCurTimeRoleSkill = value; } }

    

    /// <summary>
    /// Snapshot written only by RecordSpecialTime and exposed through pSpecialLeft.
    /// </summary>
    private float mSpcecialLeft;
    public float pSpecialLeft { get { return mSpcecialLeft; } }

    /// <summary>
    /// Point at the list entries of active prop skills and are null otherwise. RemoveLinkListEPSO
    /// clears them by ref, which stops Update and FixedUpdate from writing to removed entries.
    /// </summary>
    private SkiOrderInfo mSkiOIShield;
    private SkiOrderInfo mSkiOIMagnet;
    private SkiOrderInfo mSkiOIPropDoubleCoin;
    private SkiOrderInfo mSkiOIRocket;
   



    /// <summary>
    /// One clip plays per speed-up activation, cycled in order by mSpeedAudioTime.
    /// </summary>
    private string[] mSpeedAudioList = new string[] { "speed", "speed_2", "speed_3", "speed_4", "speed_5" };

    private int mSpeedAudioTime;
    /// <summary>
    /// Bit mask with bit n set for RoleSkills value n; a value of 3 gives bit 8. SkillCommunity
    /// recomputes the Shield, Invincible and Magent bits every frame, while Coin_X2, Jump_18, Stop
    /// and Score_X2 change only through explicit calls.
    /// </summary>
    private int curSkill;
    
    /// <summary>
    /// 增加当前角色技能 
    /// </summary>
    /// <param name="skill">增加的技能</param>
    /// <param name="time">技能时间</param>
    public void AddSkill(int skill, float time = 0f)
    {
        // Sets the bit only when skill matches one of the five listed values and leaves the mask
        // unchanged for any other value. OR-ing means a repeated call has no further effect.
        if (IsSkill(skill, RoleSkills.Magent))
        {
            curSkill = curSkill | 1 << skill;
        }
        else if (IsSkill(skill, RoleSkills.Invincible))
        {
            curSkill = curSkill | 1 << skill;
        }
        else if (IsSkill(skill, RoleSkills.Coin_X2))
        {
            curSkill = curSkill | 1 << skill;
        }
        else if (IsSkill(skill, RoleSkills.Score_X2))
        {
            curSkill = curSkill | 1 << skill;
        }
        else if(IsSkill(skill,RoleSkills.Shield))
        {
            curSkill = curSkill | 1 << skill;
        }
        
    }

    /// <summary>
    /// 判断枚举数是否相等
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="rSkill"></param>
    /// <returns></returns>
    public bool IsSkill(int skill, RoleSkills rSkill)//底层方法
    {
        // Plain integer comparison of the skill index with the enum value.
        if (skill == (int)rSkill)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取当前技能
    /// </summary>
    /// <returns></returns>
    public int GetSkill()
    {
        return curSkill;
    }

    /// <summary>
    /// 清空技能
    /// </summary>
    public void ClearSkill()
    {
        // The mask is zeroed first and every skill is then reset. The resets clear their own bits
        // as well, which has no effect on an already-zero mask.
        curSkill = 0;
        NotifyResetSki();
    }

    /// <summary>
    /// Runs before Init, so the cached transform is ready when Init looks up the aircraft anchor.
    /// </summary>
    void Awake()
	{
		mTrans = this.transform;
	}

    #region 初始化数据
    /** 外部初始化方法 */
    public void Init(SEHRunner seh, SEHCharacterEft eft, int roleId, SEHCharacterCol col, SEHCharacterAni ani, Transform transModel)
    {
        // Must be called before skills are used. Until GetSkiTime runs, every duration is 0, so a
        // skill started earlier would end on the next Update.
        mSEH = seh;
        mSEHEft = eft;
        mRoleId = roleId;
        mSEHCol = col;
        mSEHAni = ani;
        mTransModel = transModel;

        // May return null. In that case the Idle state places the rocket at its local origin
        // instead of at this anchor.
        mTransAircraft = mTrans.FindChild("Mixed/Aircraft");
        // The rocket is created only once, so a repeated Init reuses the existing instance. It is
        // parented under the model so it moves with the character, and it stays hidden until the
        // Idle state.
        if (mObjRocket == null)
        {
            UnityEngine.Object objPrefAircraft = SingletonNoMono<SEHComponent>.Instance.CreateItem("Aircraft", "Prefabs/GameScene/Prop/");
            if (objPrefAircraft != null)
            {
                mObjRocket = Instantiate(objPrefAircraft) as GameObject;
                mObjRocket.transform.SetParent(mTransModel);
                mObjRocket.SetActive(false);
            }
        }

        // Runs last because it reads mRoleId, which is set above.
        GetSkiTime();
    }
#endregion

#region Update方法
    void Update()
	{
		// Speed-up runs for mSuperEffectTime. Ending it through ActiveSpeedUp(false) also plays
		// the sprint-over animation.
		if(mIsSpeedUp)
		{
			mSpeedUpTimer += Time.deltaTime;
			if(mSpeedUpTimer >= mSuperEffectTime)
			{
				this.ActiveSpeedUp(false);
			}
		}
		
		// hide nomal invincible effect
        if (mIsInvincible)
		{
			mInvincibleTimer += Time.deltaTime;
			// Normal invincibility has a fixed three-second limit, independent of upgrades.
			if (mInvincibleTimer >= 3f)
			{
				this.ActiveNormalInvincible(false);
			}
		}
		
		// hide shield
        if(mIsShield)
		{
			mShieldTimer += Time.deltaTime;

			// Example: mShieldTime 10 and timer 2.5 give 7.5 left and 0.75 as the percent. These
			// values reach the HUD through pTimerLeftPercent while the shield is the last list
			// entry.
			float timeLeft = mShieldTime - mShieldTimer;
			float timerLeftPercent = timeLeft / mShieldTime;
			if (mSkiOIShield != null)
			{
				mSkiOIShield.pTimeLeft = timeLeft;
				mSkiOIShield.pTimerLeftPercent = timerLeftPercent;
			}

			// ActiveShield(false) leads to ResetShield, which removes the list entry and nulls
			// mSkiOIShield.
			if (mShieldTimer >= mShieldTime)
			{
				this.ActiveShield(false);
			}
		}
		
		// clear magent
        if (mIsPropMagnet)
        {
            mPropMagnetTimer += Time.deltaTime;

			// Same remaining-time bookkeeping as the shield, measured against the magnet duration.
			float timeLeft = mMagentEffectTime - mPropMagnetTimer;
			float timerLeftPercent = timeLeft / mMagentEffectTime;
			if (mSkiOIMagnet != null)
			{
				mSkiOIMagnet.pTimeLeft = timeLeft;
				mSkiOIMagnet.pTimerLeftPercent = timerLeftPercent;
			}

			if (mPropMagnetTimer >= mMagentEffectTime)
            {
                this.ActivePropMagnet(false);
            }
        }

        // clear double coin
        if (mIsPropDoubleCoin)
        {
            mPropDoubleCoinTimer += Time.deltaTime;

			float timeLeft = mDoubleCoinEffectTime - mPropDoubleCoinTimer;
			float timerLeftPercent = timeLeft / mDoubleCoinEffectTime;
			if (mSkiOIPropDoubleCoin != null)
			{
				mSkiOIPropDoubleCoin.pTimeLeft = timeLeft;
				mSkiOIPropDoubleCoin.pTimerLeftPercent = timerLeftPercent;
			}

			if (mPropDoubleCoinTimer >= mDoubleCoinEffectTime)
            {
                this.ActivePropDoubleCoin(false);
            }
        }

        // 角色技能 -- 充能
        if (mIsCharge)
        {
            mChargetTimer += Time.deltaTime;

            // All role skills write the same mCurTimeRoleSkill. If several run at once, the last
            // one updated in this order (charge, shield, magnet, double jump, double coin) sets
            // the value for the frame.
            mCurTimeRoleSkill = mChargetTimer;

            if (mChargetTimer >= mRoleSkillTime)
            {
                ActiveCharge(false);
            }
           
        }

        // 角色技能 -- 护盾
        if (mIsRoleShield)
        {
            mRoleShieldTimer += Time.deltaTime;
            mCurTimeRoleSkill = mRoleShieldTimer;

            if (mRoleShieldTimer >= mRoleSkillTime)
            {
                ActiveRoleShield(false);
            }

        }

        // 角色技能 -- 吸铁石
        if (mIsRoleMagnet)
        {
            mRoleMagnetTimer += Time.deltaTime;

            mCurTimeRoleSkill = mRoleMagnetTimer;

            if (mRoleMagnetTimer >= mRoleSkillTime)
            {
                ActiveRoleMagnet(false);
            }

        }

        // 角色技能 -- 吸收
        if (mIsAdsorb)
        {
            mAdsorbTimer += Time.deltaTime;

            // Adsorb has a fixed five-second limit and does not update mCurTimeRoleSkill. Its
            // elapsed time is read through pAdsorbTimer.
            if (mAdsorbTimer >= 5f)
            {
                ActiveAdsorb(false);
            }

        }

        // 角色技能 -- 双跳
        if (mIsDoubleJump)
        {
            mDoubleJumpTimer += Time.deltaTime;

            mCurTimeRoleSkill = mDoubleJumpTimer;

            if (mDoubleJumpTimer >= mRoleSkillTime)
            {
                ActiveDoubleJump(false);
            }

        }

        // 角色技能 -- 双倍猪猪币
        if (mIsRoleDoubleCoin)
        {
            mRoleDoubleCoinTimer += Time.deltaTime;

            mCurTimeRoleSkill = mRoleDoubleCoinTimer;

            if (mRoleDoubleCoinTimer >= mRoleSkillTime)
            {
                ActiveRoleDoubleCoin(false);
            }

        }

        // 辅助技能 -- 磁铁
        if (mIsMagnet)
        {
            mMagnetTimer += Time.deltaTime;
            // The helper magnet lasts one second.
            if (mMagnetTimer >= 1f)
            {
                ActiveMagnet(false);
            }
        }

        // Runs after all expiries, so the mask reflects skills that ended this frame.
        SkillCommunity();
    }

    //技能整合
    private void SkillCommunity()
    {
        //护盾状态
        if (mIsShield || mIsRoleShield)
        {
            // The shield bit is set while either the prop shield or the role shield is on. The
            // Coin_X2 bit is not handled here; the activate and reset methods manage it.
            AddSkill((int)RoleSkills.Shield);
        }
        else
        {
            // AND with the inverted bit clears only that bit. Example: for value 3, mask 15
            // becomes 7.
            curSkill = curSkill & ~(1 << (int)RoleSkills.Shield);
        }


        //无敌状态
        if (mIsSpeedUpInvincible || mIsInvincible || mEGuideMode != EGuideMode.None)
        {
            // Guide mode also counts as invincible, alongside speed-up invincibility and normal
            // invincibility.
            AddSkill((int)RoleSkills.Invincible);
        }
        else
        {
            curSkill = (curSkill & ~(1 << (int)RoleSkills.Invincible));
        }

        //磁铁状态
        if (mIsMagnet || mIsPropMagnet || mIsRoleMagnet || mIsAdsorb)
        {
            AddSkill((int)RoleSkills.Magent);
        }
        else
        {
            curSkill = (curSkill & ~(1 << (int)RoleSkills.Magent));
        }
    }
    #endregion

    #region 游戏跑动
    /// <summary>
    /// Runs the rocket state machine. In FixedUpdate, Time.deltaTime returns the fixed time step,
    /// so mRocketTimer advances by that step each tick.
    /// </summary>
    void FixedUpdate()
	{
		if(mERocketStatue != ERocketStatue.None)
		{
			// Skipped in End because SetRocketStatue(End) has already folded the count into the
			// offset and total and zeroed it. Recomputing it here would make pParaglidingCount
			// include that flight twice.
			if (mERocketStatue != ERocketStatue.End)
			{
				// Distance covered since SetOriginParaglidingInfo recorded the starting point.
				mParaglidingCount = mSEH.GetRoleDis() - mParaglidingOrigin;
			}

            // Counts time spent in the current state; SetRocketStatue resets it on every change.
            mRocketTimer += Time.deltaTime;
            switch (mERocketStatue)
            {
                case ERocketStatue.Idle:
                    if (mObjRocket != null)
                    {
                        // Each tick covers a fraction deltaTime * mAircraftTimer of the remaining
                        // distance. With a 0.02 s step and a factor of 6, that is 12 percent.
                        mObjRocket.transform.localPosition = Vector3.Lerp(mObjRocket.transform.localPosition, mPosAircraftTarget, Time.deltaTime * mAircraftTimer);
                        // The check compares against Vector3.zero, which is also the value of
                        // mPosAircraftTarget, so the rocket switches to Jump once it is within one
                        // unit of its target.
                        if (Vector3.Distance(mObjRocket.transform.localPosition, Vector3.zero) < 1f)
                        {
                            this.SetRocketStatue(ERocketStatue.Jump);
                        }
                        mObjRocket.transform.rotation = Quaternion.Lerp(mObjRocket.transform.rotation, Quaternion.identity, Time.deltaTime * mAircraftTimer);
                    }
                    break;
                case ERocketStatue.Jump:
                    if (m_bIsRocketFollow == true)
                    {
                        // Happens once per flight: the first tick above height 3 pulls the camera
                        // out, then clears the follow flag and sets the high-follow flag.
                        if (mTrans.position.y > 3f)
                        {
                            //摄像机拉远离人物
                            //浮动相机
                            if (SEHCameraManage.Instance != null)
                            {
                                SEHCameraManage.Instance.pSmoothFollow.SetPullFarValue(13f);
                            }
                            m_bIsRocketFollow = false;
                            m_bIsRocketFollowHight = true;
                        }
                    }
                        
                    //背包会飞高点。这有个具体的设定，体验还可以。
                    if (m_bIsRocketFollowHight == true)
                    {
                        // For the rest of the Jump state, pGroundHeight tracks the character's
                        // current height.
                        mSEH.pGroundHeight = mTrans.position.y;
                    }
                    
                    // Example: flight time 10 and 4 seconds elapsed give 6 left and 0.6 as the
                    // percent.
                    float timeLeft = mRockectTime - mRocketTimer;
                    float timerLeftPercent = timeLeft / mRockectTime;
                    if (mSkiOIRocket != null)
                    {
                        mSkiOIRocket.pTimeLeft = timeLeft;
                        mSkiOIRocket.pTimerLeftPercent = timerLeftPercent;
                    }

                    // Landing is not immediate: Down waits in the case below until the character
                    // is grounded.
                    if (mRocketTimer >= mRockectTime)
                    {
                        this.SetRocketStatue(ERocketStatue.Down);
                    }
                    break;
                case ERocketStatue.Hide:
                    // Hide moves on to Down after 0.8 seconds.
                    if (mRocketTimer >= 0.8f)
                    {
                        this.SetRocketStatue(ERocketStatue.Down);
                    }
                    break;
                case ERocketStatue.Down:
                    // Stays in Down until grounded, then restores the run animation.
                    if (mSEH.pIsGround)
                    {
                        mSEH.PlayRunAni();
                        this.SetRocketStatue(ERocketStatue.End);
                    }
                    break;
                case ERocketStatue.End:
                    // If the fall outlasted the three-second invincibility started in Down, this
                    // starts a fresh one; otherwise the call returns early.
                    ActiveNormalInvincible(true);
                    SetRocketStatue(ERocketStatue.None);
                    break;
            }
        }
	}
    #endregion

    #region 清理数据
    /// <summary>
    /// Names one Reset* method per skill, plus All, which runs every reset.
    /// </summary>
    private enum EClearSkill
	{
		All,
		
		// normal advance
		A1_NormalInvincible,
		A2_Shield,
		A3_MagnetProp,
		A4_SpeedUp,
		A5_PropDoubleCoin,
		A6_Rocket,
		
		// role skill
		R1_Charge,
		R2_RoleShield,
		R3_RoleMagent,
		R4_Adsorb,
		R5_DoubleJump,
		R6_RoleDoubleCoin,
		
		// Help bonus skill
		Y1_SpeedUpInvincible,
		Y2_GuideMode,
		Y3_Magnet,
        Y4_DownSpeedUp
	}

    /// <summary>
    /// Start turns on the guide invincibility effect and None turns it off, through SetGuideMode.
    /// </summary>
    private enum EGuideMode
    {
        None,
        Start
    }

    /// <summary>
    /// 清理技能数据
    /// </summary>
    /// <param name="type"></param>
    private void ClearInfoData(EClearSkill type)
    {
        // Each Reset* method checks its own flag, so clearing a skill that is not active does
        // nothing.
        switch(type)
        {
            // Order matters: ResetSpeedUp already turns off speed-up invincibility, so the later
            // ResetSpeedUpInvincible call finds it off.
            case EClearSkill.All:
                this.ResetNormalInvincible();
                this.ResetShield();
                this.ResetMagnetProp();
                this.ResetSpeedUp();
                this.ResetPropDoubleCoin();
				this.ResetRocket();
                this.ResetCharge();
                this.ResetRoleShield();
                this.ResetRoleMagnet();
                this.ResetAdsorb();
                this.ResetDoubleJump();
                this.ResetRoleDoubleCoin();
                this.ResetSpeedUpInvincible();
                this.ResetGuideMode();
                this.ResetMagnet();
                this.ResetDownSpeedUp();
                break;
            case EClearSkill.A1_NormalInvincible:
                this.ResetNormalInvincible();
                break;
            case EClearSkill.A2_Shield:
                this.ResetShield();
                break;
            case EClearSkill.A3_MagnetProp:
                this.ResetMagnetProp();
                break;
            case EClearSkill.A4_SpeedUp:
                this.ResetSpeedUp();
                break;
            case EClearSkill.A5_PropDoubleCoin:
                this.ResetPropDoubleCoin();
                break;
            case EClearSkill.A6_Rocket:
                this.ResetRocket();
                break;
            case EClearSkill.R1_Charge:
                this.ResetCharge();
                break;
            case EClearSkill.R2_RoleShield:
                this.ResetRoleShield();
                break;
            case EClearSkill.R3_RoleMagent:
                this.ResetRoleMagnet();
                break;
            case EClearSkill.R4_Adsorb:
                this.ResetAdsorb();
                break;
            case EClearSkill.R5_DoubleJump:
                this.ResetDoubleJump();
                break;
            case EClearSkill.R6_RoleDoubleCoin:
                this.ResetRoleDoubleCoin();
                break;
            case EClearSkill.Y1_SpeedUpInvincible:
                this.ResetSpeedUpInvincible();
                break;
            case EClearSkill.Y2_GuideMode:
                this.ResetGuideMode();
                break;
            case EClearSkill.Y3_Magnet:
                this.ResetMagnet();
                break;
            case EClearSkill.Y4_DownSpeedUp:
                this.ResetDownSpeedUp();
                break;
        }
    }

    /// <summary>
    /// Zeroes the timer so the next activation gets the full three seconds.
    /// </summary>
    private void ResetNormalInvincible()
	{
		if(mIsInvincible)
		{
			mIsInvincible = false;
			mInvincibleTimer = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveAlpha(false);
            }
		}
	}
	
	private void ResetShield()
	{
		if(mIsShield)
		{
			mIsShield = false;
			mShieldTimer = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveShieldEft(false);
            }
			
			// Removes the shield from the HUD order list and nulls the field through ref.
			RemoveLinkListEPSO(ref mSkiOIShield);
		}
	}

	/// <summary>
	/// The magnet timer is not zeroed here; ActivePropMagnet zeroes it on the next start.
	/// </summary>
	private void ResetMagnetProp()
	{
		if(mIsPropMagnet)
		{
			mIsPropMagnet = false;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveMagnetEft(false);
            }

            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.StopAudio("magnet");
            }
            RemoveLinkListEPSO(ref mSkiOIMagnet);
		}
	}

	/// <summary>
	/// Undoes the camera shake, blur and speed lines started in ActiveSpeedUp.
	/// </summary>
	private void ResetSpeedUp()
	{
		if(mIsSpeedUp)
		{
			mIsSpeedUp = false;
			mSpeedUpTimer = 0f;

            if (SEHCameraManage.Instance != null)
            {
                SEHCameraManage.Instance.ResetShake();
                SEHCameraManage.Instance.ResetCameraVague();
                SEHCameraManage.Instance.ShowSpeedLine2Eff(false);
                SEHCameraManage.Instance.ShowSpeedLine1Eff(false);
            }

            if (mSEHEft != null)
            {
                mSEHEft.ActiveSpeedUpEft(false);
            }

            // Speed-up always starts speed-up invincibility, so ending it ends that too.
            this.ActiveSpeedUpInvincible(false);
		}
	}
	
	private void ResetPropDoubleCoin()
	{
		if(mIsPropDoubleCoin)
		{
			mIsPropDoubleCoin = false;
			mPropDoubleCoinTimer = 0f;

			RemoveLinkListEPSO(ref mSkiOIPropDoubleCoin);
            // Example: with both prop and role double coin active, ending the prop version keeps
            // the bit until ResetRoleDoubleCoin.
            if (!mIsRoleDoubleCoin)
            {
                curSkill &= (~(1 << (int)RoleSkills.Coin_X2));
            }
        }
	}

	/// <summary>
	/// Does not end the flight at once. It enters Down, which restores the camera and collisions,
	/// and FixedUpdate then waits for landing before End and None, so IsParagliding stays true
	/// until then.
	/// </summary>
	public void ResetRocket()
	{
		if(mERocketStatue != ERocketStatue.None)
		{
			this.SetRocketStatue(ERocketStatue.Down);
		}
	}
    private void ResetCharge()
    {
        if (mIsCharge)
        {
            mIsCharge = false;
            mChargetTimer = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveChargeEft(false);
            }

            // Makes pCurTimeRoleSkill read as a full duration once the charge is over; the other
            // role skill resets do the same.
            mCurTimeRoleSkill = mRoleSkillTime;
            // Ends the shared speed-up invincibility unless a speed-up is still active.
            if (!mIsSpeedUp)
            {
                this.ActiveSpeedUpInvincible(false);
            }
        }
    }

    private void ResetRoleShield()
    {
        if (mIsRoleShield)
        {
            mIsRoleShield = false;
            mRoleShieldTimer = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveShieldEft(false);
            }

            mCurTimeRoleSkill = mRoleSkillTime;
        }
    }

    private void ResetRoleMagnet()
    {
        if (mIsRoleMagnet)
        {
            mIsRoleMagnet = false;
            mRoleMagnetTimer = 0f;

            mCurTimeRoleSkill = mRoleSkillTime;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveMagnetEft(false);
            }

            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.StopAudio("magnet");
            }
        }
    }

    private void ResetAdsorb()
    {
        if (mIsAdsorb)
        {
            mIsAdsorb = false;
            mAdsorbTimer = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveMagnetEft(false);
            }

            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.StopAudio("magnet");
            }
        }
    }

    private void ResetDoubleJump()
    {
        if (mIsDoubleJump)
        {
            mIsDoubleJump = false;
            mDoubleJumpTimer = 0f;

            // Clears the bit that ActiveDoubleJump sets directly.
            curSkill &= (~(1 << (int)RoleSkills.Jump_18));

            if (mSEHEft != null)
            {
                mSEHEft.ActiveDoubleJumpEft(false);
            }

            mCurTimeRoleSkill = mRoleSkillTime;
        }
    }

    private void ResetRoleDoubleCoin()
    {
        if (mIsRoleDoubleCoin)
        {
            mIsRoleDoubleCoin = false;
            mRoleDoubleCoinTimer = 0f;

            // Keeps Coin_X2 while the prop double coin is still active. ResetPropDoubleCoin
            // does the same in reverse.
            if (!mIsPropDoubleCoin)
            {
                curSkill &= (~(1 << (int)RoleSkills.Coin_X2));
            }
            mCurTimeRoleSkill = mRoleSkillTime;
        }
    }

    private void ResetSpeedUpInvincible()
    {
        if (mIsSpeedUpInvincible)
        {
            mIsSpeedUpInvincible = false;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveAlpha(false);
            }
        }
    }

    /// <summary>
    /// Goes through SetGuideMode, so the guide effect is turned off as well.
    /// </summary>
    private void ResetGuideMode()
    {
        if (mEGuideMode != EGuideMode.None)
        {
            this.SetGuideMode(EGuideMode.None);
        }
    }

    /// <summary>
    /// Only the flag and timer are cleared; this helper magnet has no effect or sound of its own.
    /// </summary>
    private void ResetMagnet()
    {
        if (mIsMagnet)
        {
            mIsMagnet = false;
            mMagnetTimer = 0f;
        }
    }

    /// <summary>
    /// Turns off the down effect and the speed lines that ActiveDownSpeedUp turned on.
    /// </summary>
    private void ResetDownSpeedUp()
    {
        if (mIsDownSpeedUp)
        {
            mIsDownSpeedUp = false;
            mDownSpeedUpTimer = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveDownEft(false);
            }

            if (SEHCameraManage.Instance != null)
            {
                SEHCameraManage.Instance.ShowSpeedLine2Eff(false);
                SEHCameraManage.Instance.ShowSpeedLine1Eff(false);
            }
        }
    }
    #endregion
    #region 游戏模式
    /// <summary>
    /// Returns early when the mode is unchanged, so the effect is not toggled again.
    /// </summary>
    private void SetGuideMode(EGuideMode type)
	{
		if(mEGuideMode == type)
		{
			return;
		}
		
		mEGuideMode = type;
		switch(type)
		{
			case EGuideMode.None:
                if (mSEHEft != null)
                {
                    mSEHEft.ActiveGuideInvincible(false);
                }
                break;
            case EGuideMode.Start:
                if (mSEHEft != null)
                {
                    mSEHEft.ActiveGuideInvincible(true);
                }
                break;
		}
	}
    #endregion

    #region EPSO,技能过程控制
    /// <summary>
    /// Stored in each SkiOrderInfo. GetEPSO returns None when the list is empty.
    /// </summary>
    public enum EPropSkiOrder
	{
		None,
		
		// Permanent effect
		Magent,
		
		// The first icon will be replay, don't remove.
		// When it's same, then the timer will be replay.
		Rocket,
		Shield,
		DoubleCoin
	}

    /// <summary>
    /// A mutable record shared by reference. Update and FixedUpdate write to it through the mSkiOI*
    /// fields, and GetEPSO and pTimerLeftPercent read it through the list.
    /// </summary>
    private class SkiOrderInfo
    {
        public EPropSkiOrder pEPropSkiOrder;
        public float pTimeLeft;
        public float pTimerLeftPercent;
    }

    /// <summary>
    /// Walks the list for an entry of the same type and returns it unchanged if one exists;
    /// otherwise appends a new entry. Example: with [Shield, Magent], pushing Shield returns the
    /// first entry and GetEPSO still reports Magent. Null is returned only if the list itself is
    /// null, and it is assigned at declaration.
    /// </summary>
    private SkiOrderInfo PushLinkListEPSO(EPropSkiOrder type)
	{
		SkiOrderInfo info = null;
		if (mLinkListEPSO != null)
		{
			LinkedListNode<SkiOrderInfo> node = null;
			bool found = false;
			// Walks node by node for at most Count steps, starting from First.
			for (int i = 0, imax = mLinkListEPSO.Count; i < imax; ++i)
			{
				if (node == null)
				{
					node = mLinkListEPSO.First;
				}
				else
				{
					node = node.Next;
				}
				
				if (node != null && node.Value.pEPropSkiOrder == type)
				{
					found = true;
					info = node.Value;
					break;
				}
			}
			
			if (!found)
			{
				SkiOrderInfo skiOrderInfo = new SkiOrderInfo();
				skiOrderInfo.pEPropSkiOrder = type;
				info = skiOrderInfo;
				mLinkListEPSO.AddLast(skiOrderInfo);
			}
		}
		
		return info;
	}

	/// <summary>
	/// Takes the caller's field by ref so it can set that field to null.
	/// </summary>
	private void RemoveLinkListEPSO(ref SkiOrderInfo info)
	{
		if (info == null)
		{
			return;
		}
		
		if (mLinkListEPSO != null)
		{
			if (mLinkListEPSO.Contains(info))
			{
				// SkiOrderInfo declares no Equals override, so removal matches this exact object.
				mLinkListEPSO.Remove(info);
			}
		}
		info = null;
	}

	/// <summary>
	/// Reports the most recently added prop skill that is still active.
	/// </summary>
	public EPropSkiOrder GetEPSO()
	{
		if (mLinkListEPSO.Count > 0)
		{
			return mLinkListEPSO.Last.Value.pEPropSkiOrder;
		}
		
		return EPropSkiOrder.None;
	}
	#endregion
    #region 信息重置
    /// <summary>
    /// Resets every skill through ClearInfoData with All.
    /// </summary>
    private void NotifyResetSki()
    {
        ClearInfoData(EClearSkill.All);
    }

    /// <summary>
    /// Ends only the normal speed-up, not the down speed-up.
    /// </summary>
    public void ResetAllSpeedUp()
	{
		this.ActiveSpeedUp(false);
	}
    #endregion
   
	
	#region 对外接口,激活各个技能的属性
	//普通技能
	public bool pIsInvincible { get { return mIsInvincible; } }
	/// <summary>
	/// Turning it on while already on returns early and does not restart the three-second timer.
	/// </summary>
	public void ActiveNormalInvincible(bool value)
	{
		if(value)
		{
			if(mIsInvincible)
			{
				return;
			}
			mIsInvincible = true;
            if (mSEHEft != null)
            {
                mSEHEft.ActiveAlpha(true);
            }
        }
		else
		{
			if(mIsInvincible)
			{
				this.ClearInfoData(EClearSkill.A1_NormalInvincible);
			}
		}
	}
	
	public bool pIsShield { get { return mIsShield; } }
	public void ActiveShield(bool value)
	{
		if(value)
		{
			// The role shield is turned off first because both shields share ActiveShieldEft.
			// Turning it off after enabling the prop shield would hide the new effect.
			this.ActiveRoleShield(false);
			
			// Picking up a shield while one is active neither restarts its timer nor adds a second
			// list entry.
			if(mIsShield)
			{
				return;
			}
			mIsShield = true;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveShieldEft(true);
            }

            mSkiOIShield = this.PushLinkListEPSO(EPropSkiOrder.Shield);
		}
		else
		{
			if(mIsShield)
			{
				this.ClearInfoData(EClearSkill.A2_Shield);
			}
		}
	}
	
	public bool pIsPropMagnet { get { return mIsPropMagnet; } }
	public void ActivePropMagnet(bool value)
	{
		if(value)
		{
			if(mIsPropMagnet)
			{
				return;
			}
			mIsPropMagnet = true;
			mPropMagnetTimer = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveMagnetEft(true);
            }

            if (SEHAudioManager.Instance != null)
            {
                // The magnet sound loops and is stopped in ResetMagnetProp.
                SEHAudioManager.Instance.PlayAudio("magnet", true, true, AudioType.Sound);
            }
			
			mSkiOIMagnet = this.PushLinkListEPSO(EPropSkiOrder.Magent);
		}
		else
		{
			if(mIsPropMagnet)
			{
				this.ClearInfoData(EClearSkill.A3_MagnetProp);
			}
		}
	}
	
	public bool pIsSpeedUp { get { return mIsSpeedUp; } }
	/// <summary>
	/// Has no already-active check, so triggering it again restarts the timer, the animation, the
	/// camera burst and the next sound.
	/// </summary>
	public void ActiveSpeedUp(bool value)
	{
		if(value)
		{
            // Speed-up and down speed-up exclude each other: each one turns the other off before
            // starting.
            this.ActiveDownSpeedUp(false);
			mIsSpeedUp = true;
			mSpeedUpTimer = 0f;
            
			this.ActiveSpeedUpInvincible(true);

            if (mSEHAni != null)
            {
                mSEHAni.PlayAni(ESEHAniType.SprintStart, 1, -1);
            }

            if (SEHCameraManage.Instance != null)
            {
                SEHCameraManage.Instance.pSmoothFollow.SetCamStatue(ESmoothFollow.PullFar);
                SEHCameraManage.Instance.pSmoothFollow.SetPullFarValue(15f);
                SEHCameraManage.Instance.StarCameraShake(CameraShakeType.SpeedUp);
                SEHCameraManage.Instance.SetFOV(70);
                SEHCameraManage.Instance.ShowSpeedLine2Eff(true);
                SEHCameraManage.Instance.ShowSpeedLine1Eff(true);
            }

            // Restores FOV and pull-far after 0.3 seconds, so the camera change is a short burst
            // while the speed-up continues.
            StartCoroutine(DealyResumeSpeedUpCam());

            if (mSEHEft != null)
            {
                mSEHEft.ActiveSpeedUpEft(true);
            }

            if (SEHAudioManager.Instance != null)
            {
                // Example: index 4 plays the fifth clip, becomes 5 and wraps to 0. The index
                // advances only when the audio manager exists.
                SEHAudioManager.Instance.PlayAudio(mSpeedAudioList[mSpeedAudioTime], false, true, AudioType.Sound);
                mSpeedAudioTime++;
                if (mSpeedAudioTime >= 5)
                    mSpeedAudioTime = 0;
            }
		}
		else
		{
			if(mIsSpeedUp)
			{
                // Plays the sprint-over animation before the reset clears the camera and effects.
                mSEHAni.PlayAni(ESEHAniType.SprintOver, 1, -1);
                this.ClearInfoData(EClearSkill.A4_SpeedUp);
			}
		}
	}
    /// <summary>
    /// Runs as a coroutine; StopAllCoroutines in OnDisable cancels it if the component is disabled
    /// before the delay ends.
    /// </summary>
    IEnumerator DealyResumeSpeedUpCam()
    {
        yield return new WaitForSeconds(0.3f);
        if (SEHCameraManage.Instance != null)
        {
            SEHCameraManage.Instance.ResetFOV();
            SEHCameraManage.Instance.pSmoothFollow.SetCamStatue(ESmoothFollow.ResetPullFar);
        }
    }
	
	public bool pIsPropDoubleCoin { get { return mIsPropDoubleCoin; } }
	public void ActivePropDoubleCoin(bool value)
	{
		if(value)
		{
			if(mIsPropDoubleCoin)
			{
				return;
			}
			mIsPropDoubleCoin = true;
			mPropDoubleCoinTimer = 0f;
            
			// Coin_X2 is one of the values AddSkill accepts, so the bit is set here.
			this.AddSkill((int)RoleSkills.Coin_X2);

			mSkiOIPropDoubleCoin = this.PushLinkListEPSO(EPropSkiOrder.DoubleCoin);
		}
		else
		{
			if(mIsPropDoubleCoin)
			{
				this.ClearInfoData(EClearSkill.A5_PropDoubleCoin);
			}
		}
	}
	
	public ERocketStatue pERocketStatue { get { return mERocketStatue; } }
	/// <summary>
	/// Returns early in every state except None, including Down and End, so a new flight cannot
	/// start until the landing has finished.
	/// </summary>
	public void ActiveRocket(bool value)
	{
		if(value)
		{
			if(mERocketStatue != ERocketStatue.None)
			{
				return;
			}
            // The list entry is created before entering Idle, so the HUD shows the rocket from
            // takeoff.
            mSkiOIRocket = this.PushLinkListEPSO(EPropSkiOrder.Rocket);
            this.SetRocketStatue(ERocketStatue.Idle);
			// Records the distance at takeoff as the base for mParaglidingCount.
			this.SetOriginParaglidingInfo();
		}
		else
		{
			if(mERocketStatue != ERocketStatue.None)
			{
				// Routed to ResetRocket, which enters Down rather than None.
				this.ClearInfoData(EClearSkill.A6_Rocket);
			}
		}
	}
	
	public void ActiveCharge(bool value)
	{
		if (value)
		{
			// Charge, role magnet, adsorb, double jump and role double coin are all refused while
			// the rocket state is not None; the role shield has no such check.
			if(mERocketStatue != ERocketStatue.None)
			{
				return;
			}
			
			if(mIsCharge)
			{
				return;
			}
			
			mIsCharge = true;
			mChargetTimer = 0f;
            mCurTimeRoleSkill = 0f;

			if(mSEHEft != null)
			{
				mSEHEft.ActiveChargeEft(true);
			}
			
			// Charging grants speed-up invincibility, which ResetCharge ends unless a speed-up is
			// still running.
			this.ActiveSpeedUpInvincible(true);
		}
		else
		{
			if(mIsCharge)
			{
				this.ClearInfoData(EClearSkill.R1_Charge);
			}
		}
	}

    public bool pIsCharge { get { return mIsCharge; } }
    public void ActiveRoleShield(bool value)
    {
        if (value)
        {
            // Turns the prop shield off first because it shares ActiveShieldEft; this mirrors
            // ActiveShield.
            this.ActiveShield(false);

            if (mIsRoleShield)
            {
                return;
            }
            mIsRoleShield = true;
            mRoleShieldTimer = 0f;
            mCurTimeRoleSkill = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveShieldEft(true);
            }

            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.PlayAudio("shield", false, true, AudioType.Sound);
            }
        }
        else
        {
            if (mIsRoleShield)
            {
                this.ClearInfoData(EClearSkill.R2_RoleShield);
            }
        }
    }

    public bool pIsRoleShield { get { return mIsRoleShield; } }
    /// <summary>
    /// Starts from zero elapsed time and plays the looping magnet sound that ResetRoleMagnet stops.
    /// </summary>
    public void ActiveRoleMagnet(bool value)
    {
        if (value)
        {
            if (mERocketStatue != ERocketStatue.None)
            {
                return;
            }

            if (mIsRoleMagnet)
            {
                return;
            }

            mIsRoleMagnet = true;
            mRoleMagnetTimer = 0f;
            mCurTimeRoleSkill = 0f;
           
            if (mSEHEft != null)
            {
                mSEHEft.ActiveMagnetEft(true);
            }
            
            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.PlayAudio("magnet", true, true, AudioType.Sound);
            }
        }
        else
        {
            if (mIsRoleMagnet)
            {
                this.ClearInfoData(EClearSkill.R3_RoleMagent);
            }
        }
    }

    public bool pIsRoleMagnet { get { return mIsRoleMagnet; } }
    /// <summary>
    /// Shares the magnet effect and sound with the other magnet sources, but ends after a fixed
    /// five seconds.
    /// </summary>
    public void ActiveAdsorb(bool value)
    {
        if (value)
        {
            if (mERocketStatue != ERocketStatue.None)
            {
                return;
            }

            if (mIsAdsorb)
            {
                return;
            }

            mIsAdsorb = true;
            mAdsorbTimer = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveMagnetEft(true);
            }

            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.PlayAudio("magnet", true, true, AudioType.Sound);
            }
        }
        else
        {
            if (mIsAdsorb)
            {
                this.ClearInfoData(EClearSkill.R4_Adsorb);
            }
        }
    }

    public bool pIsAdsorb { get { return mIsAdsorb; } }
    public float pAdsorbTimer { get { return mAdsorbTimer; } }

    /// <summary>
    /// Refused while the rocket is active or a double jump is already running.
    /// </summary>
    public void ActiveDoubleJump(bool value)
    {
        if (value)
        {
			if(mERocketStatue != ERocketStatue.None)
			{
                return;
			}
			
            if (mIsDoubleJump)
            {
                return;
            }
            
            mIsDoubleJump = true;
            mDoubleJumpTimer = 0f;
            mCurTimeRoleSkill = 0f;

            if (mSEHEft != null)
            {
                mSEHEft.ActiveDoubleJumpEft(true);
            }

            // Sets Jump_18 directly instead of through AddSkill, which sets bits only for its five
            // listed values.
            curSkill |= (1 << (int)RoleSkills.Jump_18);
        }
        else
        {
            if (mIsDoubleJump)
            {
                this.ClearInfoData(EClearSkill.R5_DoubleJump);
            }
        }
    }

    public bool pIsDoubleJump { get { return mIsDoubleJump; } }
    public void ActiveRoleDoubleCoin(bool value)
    {
        if (value)
        {
            if (mERocketStatue != ERocketStatue.None)
            {
                return;
            }

            if (mIsRoleDoubleCoin)
            {
                return;
            }

            mIsRoleDoubleCoin = true;
            mRoleDoubleCoinTimer = 0f;
            mCurTimeRoleSkill = 0f;

            // Uses AddSkill, which accepts Coin_X2.
            this.AddSkill((int)RoleSkills.Coin_X2);
        }
        else
        {
            if (mIsRoleDoubleCoin)
            {
                this.ClearInfoData(EClearSkill.R6_RoleDoubleCoin);
            }
        }
    }

    public bool pIsRoleDoubleCoin { get { return mIsRoleDoubleCoin; } }
    /// <summary>
    /// Started by both speed-up and charge. It turns on the same ActiveAlpha effect as normal
    /// invincibility.
    /// </summary>
    public void ActiveSpeedUpInvincible(bool value)
    {
        if (value)
        {
            if (mIsSpeedUpInvincible)
            {
                return;
            }

            mIsSpeedUpInvincible = true;

            if (mSEHEft != null)
            {
				mSEHEft.ActiveAlpha(true);
			}
        }
        else
        {
            if (mIsSpeedUpInvincible)
            {
                this.ClearInfoData(EClearSkill.Y1_SpeedUpInvincible);
            }
        }
    }

    /// <summary>
    /// True enters Start. False clears through ClearInfoData, which ends in SetGuideMode(None).
    /// </summary>
    public void ActiveGuideInvincible(bool value)
    {
        if (value)
        {
            this.SetGuideMode(EGuideMode.Start);
        }
        else
        {
			if(mEGuideMode != EGuideMode.None)
			{
				this.ClearInfoData(EClearSkill.Y2_GuideMode);
            }
		}
	}

	/// <summary>
	/// A one-second flag that only contributes to the Magent bit. Calling it again while active
	/// does not extend it.
	/// </summary>
	public void ActiveMagnet(bool value)
	{
		if (value)
		{
			if (mIsMagnet)
			{
				return;
			}
			
			mIsMagnet = true;
			mMagnetTimer = 0f;
		}
		else
		{
			if (mIsMagnet)
			{
				this.ClearInfoData(EClearSkill.Y3_Magnet);
			}
		}
	}

	public bool pIsDownSpeedUp { get { return mIsDownSpeedUp; } }
	public void ActiveDownSpeedUp(bool value)
	{
		if(value)
		{
			// Cancels speed-up before the already-active check, so even a repeated call ends a
			// running speed-up.
			this.ActiveSpeedUp(false);
			if (mIsDownSpeedUp)
			{
				return;
			}
			
			mIsDownSpeedUp = true;
			mDownSpeedUpTimer = 0f;
            
            if (mSEHEft != null)
            {
                mSEHEft.ActiveDownEft(true);
            }

            if (SEHCameraManage.Instance != null)
            {
                SEHCameraManage.Instance.ShowSpeedLine2Eff(true);
                SEHCameraManage.Instance.ShowSpeedLine1Eff(true);
                // Gives the camera a short shake as the down speed-up starts.
                SEHCameraManage.Instance.pSEHCamShake.SetShake(0.3f, 0.1f, 1f);
            }

            if (SEHAudioManager.Instance != null)
            {
                SEHAudioManager.Instance.PlayAudio("glide", false, true, AudioType.Sound);
            }
		}
		else
		{
			if(mIsDownSpeedUp)
			{
				this.ClearInfoData(EClearSkill.Y4_DownSpeedUp);
			}
		}
	}

    #endregion
    /// <summary>
    /// 检测角色技能
    /// </summary>
    /// <returns></returns>
    public bool GetRunRoleSkill()
    {
        // The config entry is looked up by pInGameModelName rather than mRoleId. skillType 1 to 5
        // maps to role shield, double jump, charge, role double coin and role magnet; any other
        // value returns false.
        bool flag = false;
        switch (ConfigDataT<RCRoleInfoData>.dataMap[RCPlayerData.Instance.pInGameModelName].skillType)
        {
            case 1:
                flag = mIsRoleShield;

                break;
            case 2:
                flag = mIsDoubleJump;
                break;
            case 3:
                flag = mIsCharge;
                break;
            case 4:
                flag = mIsRoleDoubleCoin;
                break;
            case 5:
                flag = mIsRoleMagnet;
                break;

        }

        return flag;
    }
    /// <summary>
    /// 触发角色技能
    /// </summary>
    public void RunRoleSkill()
    {
        // Uses the same skillType mapping as GetRunRoleSkill. Each activation can still be
        // refused, for example during a rocket flight or while the skill is already active.
        int type = ConfigDataT<RCRoleInfoData>.dataMap[RCPlayerData.Instance.pInGameModelName].skillType;
        
        switch (type)
        {
            case 1:
                ActiveRoleShield(true);
                break;
            case 2:
                ActiveDoubleJump(true);
                break;
            case 3:
                ActiveCharge(true);
                break;
            case 4:
                ActiveRoleDoubleCoin(true);
                break;
            case 5:
                ActiveRoleMagnet(true);
                break;

        }
    }

    /// <summary>
    /// 无敌状态
    /// </summary>
    /// <returns></returns>
    public bool IsInvisibleStatue()
    {
        // Checks the same three sources as the Invincible bit, but reads the flags directly, so it
        // reflects changes made before the next SkillCommunity call.
        bool flag = false;
        if (mIsInvincible || mEGuideMode != EGuideMode.None || mIsSpeedUpInvincible)
        {
            flag = true;
        }

        return flag;
    }
    /// <summary>
    /// 猪猪币两倍状态
    /// </summary>
    /// <returns></returns>
    public bool pIsDoubleCoin()
    {
        // True while either the prop double coin or the role double coin is active.
        if (mIsRoleDoubleCoin || mIsPropDoubleCoin)
        {
            return true;
        }
        return false;

    }

    #region SEH跑动清理方法
    /// <summary>
    /// Only type 2 has an effect: it stores the shield's remaining fraction. Without an active
    /// shield, the previous value is kept.
    /// </summary>
    public void RecordSpecialTime(int type)
    {
        switch (type)
        { 
            case 2:
                if (mSkiOIShield != null)
                {
                    mSpcecialLeft = mSkiOIShield.pTimerLeftPercent;
                }
                break;
        }
    }

    /// <summary>
    /// Sets or clears the Stop bit directly; SkillCommunity never touches it.
    /// </summary>
    public void ActiveStop(bool value)
    {
        if (value)
        {
            curSkill |= (1 << (int)RoleSkills.Stop);
        }
        else
        {
            curSkill &= (~(1 << (int)RoleSkills.Stop));
        }
    }
    #endregion

    /// <summary>
    /// Remaining fraction of the most recently added prop skill, or 0 when none is active.
    /// </summary>
    public float pTimerLeftPercent()
    {
        if (mLinkListEPSO.Count > 0)
        {
            return mLinkListEPSO.Last.Value.pTimerLeftPercent;
        }
        return 0;
    }
    
    #region 滑翔伞
    /// <summary>
    /// True in every rocket state except None, including Down and End.
    /// </summary>
    public bool IsParagliding()
    {
        return mERocketStatue != ERocketStatue.None;
    }

    /// <summary>
    /// Distance of the current flight. pParaglidingCount adds mParaglidingOffset, which holds
    /// finished flights since the last ResetParaglidingInfo, and mParaglidingTotalCount sums all
    /// flights.
    /// </summary>
    public int mParaglidingCount = 0;
    private int mParaglidingOrigin = 0;
    private int mParaglidingOffset = 0;
    private int mParaglidingTotalCount = 0;

    /// <summary>
    /// Example: one finished flight of 40 plus a current flight of 25 gives 65.
    /// </summary>
    public int pParaglidingCount
    {
        get
        {
            return mParaglidingCount + mParaglidingOffset;
        }
    }

    public int pParaglidingTotalCount
    {
        get
        {
            return mParaglidingTotalCount;
        }
    }

    /// <summary>
    /// Stores the current distance so FixedUpdate can measure the flight from this point.
    /// </summary>
    private void SetOriginParaglidingInfo()
    {
        mParaglidingOrigin = mSEH.GetRoleDis();
    }

    /// <summary>
    /// Mid-flight example: origin 100 and distance 160 give a count of 60. A reset adds 60 to the
    /// total and re-bases the origin to 160, so the count restarts from 0. Outside a flight, the
    /// origin is set to 0. The offset and count are cleared in both cases.
    /// </summary>
    public void ResetParaglidingInfo()
    {
        if (mERocketStatue != ERocketStatue.None)
        {
            mParaglidingTotalCount += mParaglidingCount;
            SetOriginParaglidingInfo();
        }
        else
        {
            mParaglidingOrigin = 0;
        }
        mParaglidingOffset = 0;
        mParaglidingCount = 0;
    }
    #endregion

    /// <summary>
    /// Cancels pending invokes and coroutines such as DealyResumeSpeedUpCam when the component is
    /// disabled.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke();
        StopAllCoroutines();
    }

    #region 需要启动的方式
    /// <summary>
    /// mTransAircraft is the optional anchor the rocket starts from; mObjRocket is the instance
    /// created in Init.
    /// </summary>
    private Transform mTransAircraft;
    private GameObject mObjRocket;

    /// <summary>
    /// A flight normally goes Idle, Jump, Down, End and then None.
    /// </summary>
    public enum ERocketStatue
    {
        None,

        Idle,
        Jump,
        Hide,
        Down,
        End
    }

    /// <summary>
    /// mPosAircraftTarget is the Idle lerp target in the model's local space.
    /// </summary>
    private ERocketStatue mERocketStatue = ERocketStatue.None;
    private float mRocketTimer = 0f;
    private Vector3 mPosAircraftTarget = Vector3.zero;

    /// <summary>
    /// Sets the state, resets the state timer and runs that state's entry actions. Calling it with
    /// the current state runs those actions again.
    /// </summary>
    private void SetRocketStatue(ERocketStatue type)
	{
		mERocketStatue = type;
        mRocketTimer = 0f;
		switch(type)
		{
			case ERocketStatue.Idle:
                if (mSEHCol != null)
                {
                    // Triggers are off for the whole flight and are turned back on in Down.
                    mSEHCol.ActiveAllTrigger(false);
                }
                
                if (mSEHAni != null)
                {
                    mSEHAni.PlayAni(ESEHAniType.FlyStart, 1, -1);
                }

                if (SEHCameraManage.Instance != null)
                {
                    SEHCameraManage.Instance.StartCameraMove(true, new Vector3(0, 2.65f, 1.45f), false, Vector3.zero, 4f);
                    SEHCameraManage.Instance.SetFOV(70f);
                    SEHCameraManage.Instance.pSmoothFollow.SetCamStatue(ESmoothFollow.PullFar);
                    SEHCameraManage.Instance.pSmoothFollow.SetPullFarValue(15);
                }
                
                if (mTransModel != null)
                {
                    // Moves the model back to its local origin as the flight starts.
                    mTransModel.localPosition = new Vector3(0, 0, 0);
                }
                
                if (mObjRocket != null)
                {
                    if (mTransAircraft != null)
                    {
                        // The rocket starts at the anchor's world pose, and the Idle state of
                        // FixedUpdate then lerps it toward its local origin.
                        mObjRocket.transform.position = mTransAircraft.position;
                        mObjRocket.transform.rotation = mTransAircraft.rotation;
                    }
                    else
                    {
                        mObjRocket.transform.localPosition = Vector3.zero;
                        mObjRocket.transform.localRotation = Quaternion.identity;
                    }
                    mObjRocket.transform.localScale = Vector3.one;
                    mObjRocket.SetActive(true);
                }

                //飞行器飞行高度的时候，会导致下落高度计算出问题，所以用这个变量保存起来
                SingletonNoMono<SEHComponent>.Instance.pFloatRocketHeight = mTrans.position.y;
				break;
			case ERocketStatue.Jump:
                if (mObjRocket != null)
                {
                    // Snaps the rocket to its final pose in case the Idle lerp stopped short.
                    mObjRocket.transform.localPosition = Vector3.zero;
                    mObjRocket.transform.localRotation = Quaternion.identity;
                }

                // Arms the one-time camera pull-out in the Jump state of FixedUpdate.
                m_bIsRocketFollow = true;
                m_bIsRocketFollowHight = false;
				break;
			case ERocketStatue.Hide:
				break;
            case ERocketStatue.Down:
                if (SEHCameraManage.Instance != null)
                {
                    // Returns the camera to its normal follow, FOV, distance and shake before the
                    // fall.
                    SEHCameraManage.Instance.pSmoothFollow.pIsFollowTargetHight = true;
                    SEHCameraManage.Instance.ResetCameraVague();
                    SEHCameraManage.Instance.ResetFOV();

                    SEHCameraManage.Instance.pSmoothFollow.SetCamStatue(ESmoothFollow.ResetPullFar);
                    SEHCameraManage.Instance.StartCameraMove(true, new Vector3(0, -5f, 0), false, Vector3.zero, 5f);
                    SEHCameraManage.Instance.ResetShake();
                    SEHCameraManage.Instance.ShowSpeedLine1Eff(false);
                    SEHCameraManage.Instance.ShowSpeedLine2Eff(false);
                }
                
                if (mSEHAni != null)
                {
                    mSEHAni.PlayAni(ESEHAniType.FlyOver, 1, -1);
                }
                
                if (mTransModel != null)
                {
                    mTransModel.localPosition = Vector3.zero;
                }

                if (mSEHCol != null)
                {
                    mSEHCol.ActiveAllTrigger(true);
                }
                if (mObjRocket != null)
                {
                    mObjRocket.SetActive(false);
                }
				
				// Starts the three-second invincibility as the fall begins; End may start a new
				// one after landing.
				this.ActiveNormalInvincible(true);

                // Removes the rocket from the HUD order list as soon as the descent begins.
                this.RemoveLinkListEPSO(ref mSkiOIRocket);
				break;
			case ERocketStatue.End:
                //相机拉回来
				if(SEHCameraManage.Instance != null)
				{
					SEHCameraManage.Instance.ResetCameraMove(3f);
				}
				// Folds the finished flight into the offset and the total, then zeroes the count,
				// which is why FixedUpdate skips recomputing it in End.
				mParaglidingOffset += mParaglidingCount;
				mParaglidingTotalCount += mParaglidingCount;
				mParaglidingCount = 0;
				break;
		}
    }

    //飞行器摄像机移动方向
    private bool m_bIsRocketFollowHight;
    //飞行器摄像机的跟随方向开启
    private bool m_bIsRocketFollow;
    #endregion



}
