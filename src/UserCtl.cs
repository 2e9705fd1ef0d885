/*
 * Player runner that, each fixed step, shifts the road data and the player back once z reaches
 * 8000. Each frame it fires automatically while fire mode is on and the player is not moving left,
 * right or down or jumping. It throttles coin feedback and raises the coin-sound pitch during
 * quick streaks. It can also draw debug buttons for skills and game events.
 */
using UnityEngine;

/// <summary>
/// 主角控制
/// </summary>
public class UserCtl : SEHRunner
{

    private bool mIsGUI;

    public float pInSpaceDis
    {
        get { return mInSpaceDis; }
        set { mInSpaceDis = value; }
    }

    private float m_fCurDis;                                    //当前距离
    private float mInSpaceDis;                                  //进入浪漫主题(外太空)的距离
    /// <summary>
    /// Distance at which the road and the player are pulled back by this same amount.
    /// </summary>
    private float m_fResetDis = 8000f;                          //重置位置的距离
    private float m_fAudioPitchAddValue = 1f;
    private float m_fAudioPitchTime;
    /// <summary>
    /// Time since the last coin effect, advanced in OnUserCtl up to 1 s; the effect plays only once
    /// this reaches 0.1 s.
    /// </summary>
    protected float m_fEatCoinTime;

    //重写fixedUpdate
    protected override void RewriteOnFixedUpdate()
    {
        m_fCurDis = mTrans.position.z;
        // Example: at z 8003, the road data and the player both move back 8000, leaving the player
        // at z 3, and SEHCharacterManager adds 8003 to pChangeDistanceOffset.
        if (m_fCurDis >= m_fResetDis)
        {
            SceneSectionManager.Instance.ChangeRoadPropData(m_fResetDis);
            SEHCharacterManager.Instance.ChangePlayerDis(m_fResetDis);
            m_fCurDis = 0;
        }
    }

    protected override void RewriteOnUpdate()
    {
        if (LockStatue())
            return;
        AttackLogic();
    }

    /// <summary>
    /// 攻击逻辑
    /// </summary>
    public void AttackLogic()
    {
        if (pSEHAtk == null)
            return;
        if (!pSEHAtk.pIsFireModel)
            return;
        // Fires only with no pending left, right or down move and no jump in progress.
        if (pIsLeft || pIsRight || pIsDown || pEJumpType != EJumpType.None)
            return;
        pSEHAtk.RequestFire();
    }

    /// <summary>
    /// 重写添加到重生列表
    /// </summary>
    protected override void RewriteAddRebornList()
    {

        // Within 500 of the reset distance, the stored distance drops by 300 (7700 becomes 7400);
        // the next fixed step reads it from the position again.
        if (Mathf.Abs(m_fCurDis - m_fResetDis) < 500)
            m_fCurDis -= 300;
    }

    //重写使玩家角色垂直碰撞线
    public void ChangeModelPos(Vector3 _pos, bool _isMagmaRoad = true)
    {
        // Lifts the model 0.02 above the given point; _isMagmaRoad does not change the result.
        this.transform.position = new Vector3(_pos.x, _pos.y + 0.020f, _pos.z);

    }

    //吃金币特效
    public override void EatCoinEff()
    {
        if (m_fEatCoinTime >= 0.1f)
        {
            base.EatCoinEff();
            if (IsDoubleCoin())
            {
                // The double-coin sound keeps a fixed pitch and leaves the pitch streak untouched.
                SEHAudioManager.Instance.PlayAudio("double", false, true, AudioType.Sound);
            }
            else
            {
                // Pitch goes 1.0, 1.3 and so on up to 2.8 on successive coins, after which 3.1
                // resets it to 1; each of these coins also restarts the 0.5 s reset timer.
                SEHAudioManager.Instance.PlayerAudioSoundPitch("Coin", m_fAudioPitchAddValue);
                m_fAudioPitchAddValue += 0.3f;
                if (m_fAudioPitchAddValue >= 3f)
                    m_fAudioPitchAddValue = 1f;
                m_fAudioPitchTime = 0.0f;
            }
            m_fEatCoinTime = 0f;
        }
    }

    //是否采用双倍金币
    private bool IsDoubleCoin()
    {
        bool result = false;
        if (pSEHSki != null)
        {
            if (pSEHSki.pIsPropDoubleCoin || pSEHSki.pIsRoleDoubleCoin)
            {
                result = true;
            }
        }
        return result;
    }

    protected override void OnUserCtl()
    {
        m_fAudioPitchTime += Time.deltaTime;
        // Half a second with no pitched coin sound resets the pitch to 1.
        if (m_fAudioPitchTime >= 0.5)
            m_fAudioPitchAddValue = 1f;
        if (m_fEatCoinTime < 1f)
            m_fEatCoinTime += Time.deltaTime;
    }

    private void OnGUI()
    {
        // Debug buttons are drawn only when mIsGUI is true, and the else-if chain skips the
        // remaining buttons in the pass where one is clicked.
        if (!mIsGUI) return;
        if (GUI.Button(new Rect(0.0f, 0.0f, 50.0f, 50.0f), "护盾"))
        {
            pSEHSki.ActiveShield(true);
        }
        else if (GUI.Button(new Rect(50.0f, 0.0f, 50.0f, 50.0f), "二段跳"))
        {
            pSEHSki.ActiveDoubleJump(true);
        }
        else if (GUI.Button(new Rect(0.0f, 50.0f, 50.0f, 50.0f), "冲锋"))
        {
            pSEHSki.ActiveCharge(true);
        }
        else if (GUI.Button(new Rect(50.0f, 50.0f, 50.0f, 50.0f), "角色磁铁"))
        {
            pSEHSki.ActiveRoleMagnet(true);
        }
        else if (GUI.Button(new Rect(0.0f, 100.0f, 50.0f, 50.0f), "加速"))
        {
            pSEHSki.ActiveSpeedUp(true);
        }
        else if (GUI.Button(new Rect(50.0f, 100.0f, 50.0f, 50.0f), "吹飞"))
        {
            CallBlowFly();
        }
        else if (GUI.Button(new Rect(0.0f, 150.0f, 50.0f, 50.0f), "火箭"))
        {
            CallRocket();
        }
        else if (GUI.Button(new Rect(50.0f, 150.0f, 50.0f, 50.0f), "原地站"))
        {
            SituDontMove();
        }
        else if (GUI.Button(new Rect(0.0f, 200.0f, 50.0f, 50.0f), "追逐开"))
        {
            ActiveChase(true);
        }
        else if (GUI.Button(new Rect(50.0f, 200.0f, 50.0f, 50.0f), "流水"))
        {
            SEHCameraManage.Instance.pCameraWaterDrop.AcitveWaterDrop();
        }
        else if (GUI.Button(new Rect(0.0f, 250.0f, 50.0f, 50.0f), "Boss"))
        {
            CallBossWar();
        }
        else if (GUI.Button(new Rect(50.0f, 250.0f, 50.0f, 50.0f), "引导无敌开"))
        {
            pSEHSki.ActiveGuideInvincible(true);
        }
        else if (GUI.Button(new Rect(0.0f, 300.0f, 50.0f, 50.0f), "引导无敌关"))
        {
            pSEHSki.ActiveGuideInvincible(false);
        }
        else if (GUI.Button(new Rect(50.0f, 300.0f, 50.0f, 50.0f), "大招"))
        {
            UniqueSkillMode();
        }
        else if (GUI.Button(new Rect(0.0f, 350.0f, 50.0f, 50.0f), "死亡"))
        {
            Die(SEHRunner.EDieEventType.Water, 1f);
        }
        else if (GUI.Button(new Rect(50.0f, 350.0f, 50.0f, 50.0f), "射击开"))
        {
            OpenFireModel();
        }
        else if (GUI.Button(new Rect(0.0f, 400.0f, 50.0f, 50.0f), "射击关"))
        {
            CloseFireModel();
        }
        else if (GUI.Button(new Rect(50.0f, 400.0f, 50.0f, 50.0f), "通关"))
        {
            PassGame();
        }

    }
}
