/*
 * Scatters an object in a random burst after Init, then pulls it toward the given position once it
 * is close enough. Init picks the burst length, speed and direction; each update either continues
 * the burst or applies the pull.
 */
using UnityEngine;

/// <summary>
/// 默认吸气现象
/// </summary>
public class AniDefaultSuck : AniBase
{

    /// <summary>
    /// 吸气距离     角色被吸取距离
    /// </summary>
    public int SuckLengthDistance = 50;
    /// <summary>
    /// 吸取临界点距离
    /// </summary>
    public int SuckToPosDistance = 50;

    /// <summary>
    /// 吸取强度   被吸的隐藏速度
    /// </summary>
    public int SuckStrength = 10;

    /// <summary>
    /// 吸取临界点距离
    /// </summary>
    public int SuckToMinPosDistance = 10;

    /// <summary>
    /// 吸取强度   被吸的隐藏速度
    /// </summary>
    public int SuckMinStrength = 100;


    /// <summary>
    /// 吸气的方向  默认朝上
    /// </summary>
    public Vector3 SuckXYZ = Vector3.zero;

    /// <summary>
    /// Fixed offset added after every pull step, taken from SuckXYZ in Init.
    /// </summary>
    private Vector3 SuckAddV3;

    private bool UseRandomInit = true;
    private float CurInitTime;
    private float InitTime;

    private float Speed;
    private Vector3 Direction;

    public override void Init()
    {
        base.Init();

        SuckAddV3 = new Vector3(SuckXYZ.x, SuckXYZ.y, SuckXYZ.z);
        CurInitTime = 0f;
        // The burst lasts this many seconds counted in 0.01 steps; for example, 0.3 gives about 30
        // updates.
        InitTime = RandomHelper.GetRandom(0.2f, 0.4f);

        Speed = RandomHelper.GetRandom(15, 20);


        // Picks one of the entries in the direction table; the direction is normalized below, so
        // only its direction matters.
        Direction = VectorDirection.V_64D_Run[RandomHelper.GetRandom(0, 64)];
        targetOffV3 = Direction.normalized * Speed ;
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);

        if (UseRandomInit && CurInitTime < InitTime)
        {

            CurInitTime += FIXDEATTIME;

            // The step is one hundredth of the burst vector; at speed 15 that is 0.15 units per
            // update.
            targetOff = Vector3.Lerp(Vector3.zero, targetOffV3, FIXDEATTIME);

            transform.position += targetOff;

            return;
        }


        DefaultSuck(pos);
    }

    /// <summary>
    /// 默认吸气  系列算法
    /// </summary>
    private void DefaultSuck(Vector3 pos)
    {
        // The pull needs a z gap below SuckLengthDistance and a straight-line distance below
        // SuckToPosDistance.
        float distance = transform.position.z - pos.z;

        if (distance < SuckLengthDistance)
        {
            if (Vector3.Distance(transform.position, pos) < SuckToPosDistance)
            {
                // The fraction shrinks with the z gap. With strength 10 and a gap of 20, it is
                // 0.01 × 10 × 30 / 20 = 0.15, and gaps of 3 or less reach 1, which moves the
                // object onto pos.
                float value = FIXDEATTIME * SuckStrength* 30 / distance;
                float sValue = value > 1 ? 1 : value;
                // Lerp clamps the fraction to [0, 1], so a negative gap gives 0, and only
                // SuckAddV3 moves the object.
                transform.position = Vector3.Lerp(transform.position, pos, sValue) + SuckAddV3;
            }
        }
    }

}
