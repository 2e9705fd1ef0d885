/*
 * Drives a car forward along its Init rotation at Speed scaled by real frame time, optionally
 * multiplied by the player's speed coefficient. Cars facing local y angle 0 stop once they have
 * covered TheMoveDis along z.
 */
using UnityEngine;

public class AniCar : AniBase
{
    /// <summary>
    /// 计算偏移
    /// </summary>
    private Vector3 CalOffset;

    public float Speed = 20.0f;
    /// <summary>
    /// 速度倍数  朝向时计算值   同向时计算为 1.0
    /// </summary>
    private float SpeedPer = 1.2f;
    /// <summary>
    /// 最小速度
    /// </summary>
    private float MinSpeed = 5f;

    /// <summary>
    /// 计算移动距离
    /// </summary>
    public float TheMoveDis = 500f;

    private bool UnOpposite = false;

    public override void Init()
    {
        base.Init();
        CalOffset = Vector3.zero;

        //角度0 的为远处飞过来的车辆
        if (transform.localEulerAngles.y == 0)
        {
            // The test is an exact float compare, so a car counts as far-side only at exactly 0
            // degrees.
            UnOpposite = true;
        }
    }
    public override void ResetBaseData(int speed = 0)
    {
        Speed = speed;

        // Speeds below MinSpeed become 0, which turns off movement entirely; for example, 3
        // becomes 0 but 5 stays 5.
        if (Speed < MinSpeed)
        {
            Speed = 0f;
        }
    }

    public override void UpdateBehaviour(Vector3 pos, int state)
    {
        base.UpdateBehaviour(pos, state);

        #region 固定距离移动
        // CalOffset.z accumulates z movement, so after 500 units along z a far-side car stops for
        // good.
        if (UnOpposite && CalOffset.z > TheMoveDis)
        {
            return;
        }
        #endregion

        // Bit 8 of state, for example state 256, pauses movement for this update.
        if ((state >> 8 & 1) == 1)
            return;
        if (Speed != 0)
        {
            if(UseSpeedCoefficient)
                targetOffV3 = targetQuaternion * Vector3.forward * Speed * SEHCharacterManager.Instance.pPlayer.GetSpeedCoefficient();
            else
                targetOffV3 = targetQuaternion * Vector3.forward * Speed;

            // With t set to Time.deltaTime, the step is speed per second; for example, 20 at 0.02
            // seconds gives 0.4 units.
            Vector3 localoff = Vector3.Lerp(Vector3.zero, targetOffV3, Time.deltaTime );
            CalOffset += localoff;
            transform.position += localoff;

        }

    }


}
