/*
 * Base for simple monster props. Init resets the child transforms, finds the "Mixed" model and
 * "Effects" children, starts in Run and registers for role events from SEHComponent. Each physics
 * step is skipped while the monster has not been activated by UpdateState, is dead, or is frozen
 * after the player's death; in that case only the death-fly motion runs. Derived classes supply
 * movement in OnFixedUpdate, for example SimpleMove, which advances the rigidbody and hides the
 * monster once it is behind the player and at least 10 units away. A Normal death hides the model
 * and then the object after 0.7 s; a Fly death flings it back and up for pDieFlyTotalTime.
 */
using UnityEngine;
using System.Collections;

public class SimpleMonsterBase : PropBase, SEHComponent.IUpdateRoleEvent
{
    protected enum EAniType
    {
        Normal,
        Stop,
    }

    public enum EDieType
    {
        Normal,
        Fly,
    }

    protected enum EStatueType
    {
        None,
        Idle,
        Run,
        Die,
    }

    /// <summary>
    /// Elapsed death-fly time; Init resets it to 0.
    /// </summary>
    private float mDieFlyTimer;
    /// <summary>
    /// Set in Init from the pose at that moment as backward plus 0.3 up, and left unnormalized. Its
    /// length is about 1.044, so the monster flies slightly faster than pDieFlySpeed.
    /// </summary>
    private Vector3 mDieFlyDirection;

    protected Transform mTrans;
    protected Transform mTransMixed;
    protected Transform mTransEfts;
    protected Animator mAnimator;
    protected EAniType mEAniType;
    protected EStatueType mEStatueType;

    protected Rigidbody mRigidBody;

    private Vector3 mPosPlayer;
    /// <summary>
    /// Becomes true on the first UpdateState; until then LockStatue keeps the monster still.
    /// </summary>
    private bool mIsActive;

    /// <summary>
    /// Set by SetAniType; while true, LockStatue blocks movement.
    /// </summary>
    private bool mRoleStop;

    [RewrieteInspector.Rename("死亡类型")]
    public EDieType pEDieType;
    [RewrieteInspector.Rename("移动速度")]
    public float pMoveSpeed = 40.0f;

    [RewrieteInspector.Rename("出现特效")]
    public GameObject pObjShowEft;
    [RewrieteInspector.Rename("摧毁特效")]
    public GameObject pObjDestroyEft;

    [RewrieteInspector.Rename("死亡击飞时长")]
    public float pDieFlyTotalTime = 1.0f;
    [RewrieteInspector.Rename("死亡击飞速度")]
    public float pDieFlySpeed = 100.0f;
    [RewrieteInspector.Rename("是否击飞旋转")]
    public bool pIsDieFlyRota = true;
    [RewrieteInspector.Rename("击飞旋转速度")]
    public float pDieFlyRotaSpeed = 200.0f;

    public override void Init()
    {
        base.Init();
        mTrans = transform;

        for (int i = 0, Max = mTrans.childCount; i < Max; i ++)
        {
            mTrans.GetChild(i).localPosition = Vector3.zero;
            mTrans.GetChild(i).localRotation = Quaternion.identity;
            mTrans.GetChild(i).localScale = Vector3.one;
        }

        mTransMixed = mTrans.FindChild("Mixed");
        mTransMixed.gameObject.SetActive(true);
        mTransEfts = mTrans.FindChild("Effects");
        mAnimator = mTransMixed.GetChild(0).GetChild(0).GetComponent<Animator>();
        mRigidBody = mTrans.GetComponent<Rigidbody>();

        SetStatueType(EStatueType.Run);
        HideAllEfts();
        mDieFlyTimer = 0.0f;
        mDieFlyDirection = mTrans.forward * -1.0f + mTrans.up * 0.3f;
        mIsActive = false;
        // Passing ignore = true forces the animator back on and clears mRoleStop even if the type
        // is already Normal, which matters when the object is reused after being stopped.
        SetAniType(EAniType.Normal, true);
        // Paired with UnregisterNotify in OnDisable.
        SingletonNoMono<SEHComponent>.Instance.RegisterNotify(this);
    }

    public override void StartAni()
    {
        base.StartAni();
        if (pObjShowEft != null)
        {
            DisplayEffect(pObjShowEft.name);
        }
    }

    protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateState(deltaTime, pos, state, section);
        mIsActive = true;
        // The player position recorded here is what SimpleMove checks to decide when to hide.
        mPosPlayer = pos;

        if (Input.GetKeyDown(KeyCode.F1))
        {
            Die();
        }
    }

    void FixedUpdate()
    {
        if (LockStatue())
        {
            SubDieFunc();
            return;
        }

        OnFixedUpdate();
    }

    protected virtual void OnFixedUpdate()
    {
    }

    private void SubDieFunc()
    {
        // A Normal death does nothing here, because its cleanup runs in DealyRecycle. A Fly death
        // spins the model and moves the body until the timer passes pDieFlyTotalTime, then hides
        // the object.
        if (IsSimpleDie() && pEDieType == EDieType.Fly)
        {
            mDieFlyTimer += Time.deltaTime;
            if (mDieFlyTimer < pDieFlyTotalTime)
            {
                mTransMixed.Rotate(Vector3.forward * pDieFlyRotaSpeed * Time.unscaledDeltaTime);
                mRigidBody.MovePosition(mTrans.position + mDieFlyDirection * pDieFlySpeed * Time.unscaledDeltaTime);
            }
            else
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// Returns early when the state is unchanged. This means Die applies only once even though the
    /// front trigger calls it on every stay.
    /// </summary>
    protected void SetStatueType(EStatueType type)
    {
        if (mEStatueType == type) return;
        mEStatueType = type;
        switch (type)
        {
            case EStatueType.None:
                break;
            case EStatueType.Idle:
                break;
            case EStatueType.Run:
                break;
            case EStatueType.Die:
                HideAllEfts();
                if (pObjDestroyEft != null)
                {
                    DisplayEffect(pObjDestroyEft.name);
                }

                // A Fly death is cleaned up by SubDieFunc instead.
                if (pEDieType == EDieType.Normal)
                {
                    StartCoroutine(DealyRecycle());
                }

                break;

        }
    }

    protected void SetAniType(EAniType type, bool ignore = false)
    {
        if (mEAniType == type && !ignore) return;
        mEAniType = type;

        switch (type)
        {
            case EAniType.Normal:
                mAnimator.enabled = true;
                mRoleStop = false;
                break;
            case EAniType.Stop:
                mAnimator.enabled = false;
                mRoleStop = true;
                break;
        }
    }

    /// <summary>
    /// True while the monster is None, dead, not yet activated, or frozen by the player's death.
    /// </summary>
    protected bool LockStatue()
    {
        if (mEStatueType == EStatueType.None || mEStatueType == EStatueType.Die || !mIsActive || mRoleStop)
        {
            return true;
        }
        return false;
    }

    public bool IsSimpleDie()
    {
        if (mEStatueType == EStatueType.Die)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the dot product of forward and the target direction is ≥ 0, i.e. the target is
    /// ahead or exactly at the side. A target at the same position gives a zero vector and also
    /// counts as in front.
    /// </summary>
    protected bool TargetDirection(Transform selfTrans, Vector3 targetPos)
    {
        bool inFront = false;

        Vector3 targerDirection = targetPos - selfTrans.position;

        inFront = Vector3.Dot(selfTrans.forward, targerDirection.normalized) >= 0.0f;

        return inFront;
    }

    protected void SimpleMove()
    {
        mRigidBody.MovePosition(mTrans.position + mTrans.forward * pMoveSpeed * Time.deltaTime);
        // Example: a player 12 units behind hides the monster, while one 8 units behind leaves it
        // moving.
        if (!TargetDirection(mTrans, mPosPlayer) && Vector3.Distance(mTrans.position, mPosPlayer) >= 10)
        {
            Hide();
        }
    }

    public void Hide()
    {
        mTrans.gameObject.SetActive(false);
    }

    protected void HideAllEfts()
    {
        if (mTransEfts != null)
        {
            for (int i = 0, Max = mTransEfts.childCount; i < Max; i++)
            {
                mTransEfts.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Enables only the first "Effects" child whose name matches; callers pass the name of the
    /// prefab field's object.
    /// </summary>
    protected void DisplayEffect(string name)
    {
        if (mTransEfts != null)
        {
            for (int i = 0, Max = mTransEfts.childCount; i < Max; i++)
            {
                if (mTransEfts.GetChild(i).name.Equals(name))
                {
                    mTransEfts.GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

    public void Die()
    {
        SetStatueType(EStatueType.Die);
    }

    private IEnumerator DealyRecycle()
    {
        // Hides the model at once so only the destroy effect remains visible until the object is
        // hidden.
        mTransMixed.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        Hide();
    }

    /// <summary>
    /// Hide triggers this. Stopping the coroutines cancels any pending DealyRecycle, and
    /// unregistering ends role-event notifications.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
        CancelInvoke();
        SingletonNoMono<SEHComponent>.Instance.UnregisterNotify(this);
    }

    /// <summary>
    /// A player death stops the animator and sets mRoleStop, which LockStatue treats as locked; a
    /// reborn event resumes both.
    /// </summary>
    public void UpdateRoleEvent(SEHComponent.ERoleEvent roleEvent)
    {
        switch (roleEvent)
        {
            case SEHComponent.ERoleEvent.Die:
                SetAniType(EAniType.Stop);
                break;
            case SEHComponent.ERoleEvent.Reborn:
                SetAniType(EAniType.Normal);
                break;
        }
    }
}
