/*
 * Flies a bullet in a straight line, moving it each update by the set direction times the fixed
 * speed, and reports DamageValue as its explosion energy.
 */
using UnityEngine;

/// <summary>
/// 子弹  子弹直线飞行无方向偏移
/// </summary>
public class AniBullet : AniBase
{
    /// <summary>
    /// 飞行的速度
    /// </summary>
    private float Speed = 20.0f;
    /// <summary>
    /// 飞行的方向量
    /// </summary>
    private Vector3 ShotDirection;

    public float DamageValue;


    /// <summary>
    /// Left empty, so targetQuaternion is not captured; movement uses ShotDirection directly.
    /// </summary>
    public override void Init()
    {
    }
    /// <summary>
    /// 设置子弹移动方向
    /// </summary>
    public void SetDirection(Vector3 dir)
    {
        ShotDirection = dir;
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {

        base.UpdateBehaviour(deltaTime, pos, state, section);

        // The direction is not normalized, so its length scales the step: a unit vector gives 20 ×
        // 0.01 = 0.2 units per update.
        targetOffV3 =  ShotDirection * Speed;
        Vector3 localoff = Vector3.Lerp(Vector3.zero, targetOffV3, FIXDEATTIME);

        transform.position += localoff;
    }
    

    public override float ExplosionEnergy()
    {
        return DamageValue;
    }


}
