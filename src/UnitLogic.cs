/*
 * Holds a unit's hp, shield, attack and movement numbers outside any component. Init records the
 * transform's position and runs the virtual InitData, which subclasses can extend, and LogicUpdate
 * is an empty hook for them. UpLogicData regenerates hp and shield by a fixed step when their
 * flags are on, and ApplyEffect takes damage from the shield first.
 */
using UnityEngine;

public class UnitLogic {
    protected float curHp = 10;
    protected float MaxHp = 20;
    protected bool HpRegenCtl = false;
    protected bool dead = false;
    //shield
    protected float MaxShield = 20;
    protected float curShield = 0;
    protected bool ShieldRegenCtl = false;
    //attack
    protected float AttackHp = 1;
    protected float AttackInTime = 0.2f;
    protected float AttackRange = 30f;
    protected float curAttackTime = 0;
    //check
    protected int CLayerMark=(1<<18);

    protected Vector3 v3pos;
    protected float moveSpd = 0.1f;

    protected float rotateSpd = 10;

    /// <summary>
    /// Regen step per call, not scaled by frame time: at 0.01, regaining 1 hp takes 100 UpLogicData
    /// calls.
    /// </summary>
    protected float FixTime = 0.01f;
    //这里做了强制定时器处理

    public void Init(Transform _tf)
    {
        // The position is copied once and GetAttackCenter returns this copy, so it does not follow
        // later movement unless a subclass updates v3pos.
        v3pos = _tf.position;
        InitData();
    }

    protected virtual void InitData()
    {
        dead = false;
    }

    /// <summary>
    /// 逻辑更新
    /// </summary>
    public virtual void LogicUpdate(float deltaTime, Vector3 pos, int state, int section)
    {

    }

    /// <summary>
    /// 逻辑数据更新
    /// </summary>
    public void UpLogicData()
    {
        if (this.HpRegenCtl)
        {
            this.curHp += this.FixTime;
            this.curHp = Mathf.Clamp(this.curHp, 0, this.MaxHp);
        }
        if (this.ShieldRegenCtl)
        {
            this.curShield += this.FixTime;
            this.curShield = Mathf.Clamp(this.curShield, 0, this.MaxShield);
        }
    }

    public float GetHP()
    {
        return this.curHp;
    }

    public float GetShield()
    {
        return this.curShield;
    }

    public float GetAttackRange()
    {
        return this.AttackRange;
    }

    public Vector3 GetAttackCenter()
    {
        return this.v3pos;
    }


    public void ApplyEffect(AttackLogic attLogic)
    {
        // While any shield remains, it absorbs the whole hit and the excess is lost: shield 0.5
        // against 3 damage leaves shield 0 and hp unchanged. Hp is not floored and dead is not set
        // here.
        if (this.curShield > 0)
        {
            float temp = this.curShield - attLogic.damageHp;
            this.curShield = temp <= 0 ? 0 : temp;
        }
        else
        {
            this.curHp -= attLogic.damageHp;
        }
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    public void SetState(UnitState state, bool flag)
    {
        // Only Dead stores anything; the other states are accepted and ignored.
        switch (state)
        {
            case UnitState.Dead:
                this.dead = flag;
                break;
            case UnitState.Idle:
                break;
            case UnitState.Fire:
                break;
            case UnitState.Sleep:
                break;
        }
    }

    public float GetSpeed()
    {
        return this.moveSpd;
    }

    public float GetRotate()
    {
        return this.rotateSpd;
    }
}
