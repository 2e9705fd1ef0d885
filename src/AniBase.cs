using UnityEngine;

/// <summary>
/// Ani基类
/// </summary>
public class AniBase : MonoBehaviour
{
    protected const string IdleKeyName = "Idle";

    protected const string EffectPath = "EffectAnimation";

    [HideInInspector]
    public MonsterBehaviour curBehaviour;

    protected string IdleName;

    protected Transform effectTf;

    /// <summary>
    /// 更新的位置坐标偏移量
    /// </summary>
    protected Vector3 targetOff;
    protected Vector3 targetOffV3;

    protected Quaternion targetQuaternion;

    protected PropType Type;

    /// <summary>
    /// 速度系数
    /// </summary>
    public bool UseSpeedCoefficient = false;

    [HideInInspector]
    public MonsterBehaviour mBehaviour = MonsterBehaviour.Stand;

    protected string NameID;
    /// <summary>
    /// 定帧时间
    /// </summary>
    protected static float FIXDEATTIME = 0.01f;
    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init()
    {
        // Captures the spawn rotation. Later movement uses this value, even if the transform
        // rotates afterwards.
        targetQuaternion = transform.rotation;
    }

    public virtual void InitType(PropType type)
    {
        Type = type;
    }

    public float GetFixedTime() {
        return FIXDEATTIME;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public virtual void ResetBaseData(int baseData)
    {

    }
    /// <summary>
    /// 重置数据
    /// </summary>
    public virtual void ResetfloatData(float data) { 
    }

    /// <summary>
    /// 开始动画
    /// </summary>
    public virtual void StartAni()
    {

    }
    /// <summary>
    /// 开始动作动画
    /// </summary>
    public virtual void ActionAni()
    {

    }
    /// <summary>
    /// 开始动作动画
    /// </summary>
    public virtual void ActionAni(float time)
    {

    }

    /// <summary>
    /// 伤害
    /// </summary>
    public virtual void Damage(float damage) { 
    }

    public virtual float ExplosionEnergy() {
        return 0f;
    }

    /// <summary>
    /// 设置目标位置
    /// </summary>
    public virtual void SetTargetPos(Vector3 pos)
    {

    }

    public virtual void SetNameID(string id) {
        NameID = id;
    }
    /// <summary>
    /// 更改Ani行为
    /// </summary>
    public virtual void SwitchBehaviour(MonsterBehaviour MBehaviour)
    {
        mBehaviour = MBehaviour;
    }
    /// <summary>
    /// 获得Ani行为
    /// </summary>
    public virtual MonsterBehaviour GetBehaviour()
    {
        return curBehaviour;
    }
    /// <summary>
    /// 获得Ani行为
    /// </summary>
    public virtual bool GetBehaviour(MonsterBehaviour MBehaviour)
    {
        return curBehaviour == MBehaviour;
    }
    /// <summary>
    /// 设置机器人逻辑
    /// </summary>
    public virtual void SetRobotBehaviour(Robot2Behaviour RBehaviour)
    {

    }

    /// <summary>
    /// 更改Ani行为
    /// </summary>
    public virtual void UpdateBehaviour()
    {

    }
    /// <summary>
    /// 更改Ani行为
    /// </summary>
    public virtual void UpdateBehaviour(int state)
    {

    }
    /// <summary>
    /// 更改Ani行为
    /// </summary>
    public virtual void UpdateBehaviour(Vector3 pos, int state)
    {

    }
    /// <summary>
    /// 更改Ani行为
    /// </summary>
    public virtual void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {

    }
    /// <summary>
    /// 结束动画
    /// </summary>
    public virtual void EndAni()
    {

    }
}
