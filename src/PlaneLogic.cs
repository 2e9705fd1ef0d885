/*
 * PlaneLogicInit carries the firing, movement and life settings. After Init, PlaneLogic reads them
 * to fire volleys through PlaneSectionManager.AddBullet, ease a position toward a target, step a
 * position along Direction×Speed, and subtract damage from Life. Firing and movement advance by
 * the fixed 0.01 FIXDEATTIME per call rather than by frame time, so their rates depend on how
 * often callers invoke them. Init must run before firing, direction moves or damage, and
 * InitShotPoint before Shot. Shot and Shot_Direction share one CurrentShotTime counter, so mixing
 * them shares one cadence.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaneLogicInit
{
    public string BulletID;
    public string BulletPath;
    public float BulletIntervarl;
    public Vector3 Direction;
    public float Speed;
    public float Life;
    public float MaxLife;
    public float ExplosionEnergy;//爆破当量

    /// <summary>
    /// Velocity per step unit: Direction (0,1,0) with Speed 10 gives (0,10,0), which
    /// PlaneLogic.MoveDirection then scales by 0.01.
    /// </summary>
    public Vector3 MoveDirection()
    {
        return Direction*Speed;
    }

}

public class PlaneLogic
{
    private Transform ShotTfParent;
    private List<Vector3> ShotListPos;

    /// <summary>
    /// 移动到目标距离阀值
    /// </summary>
    private const float MinDistance = 1f;
    /// <summary>
    /// 定位子弹位置点容器的节点名
    /// </summary>
    private const string PointName = @"Point";
    /// <summary>
    /// 子弹发射频率控制
    /// </summary>
    private const float FIXDEATTIME = 0.01f;

    private float CurrentShotTime;
    private Vector3 offset;
    private PlaneLogicInit logicInit;
    /// <summary>
    /// Sentinel for "no target". MoveToTarget does nothing while moveToPos equals it, so a target
    /// exactly at (0,0,-100) acts as no target.
    /// </summary>
    private static Vector3 EmptyV3 = new Vector3(0,0,-100);
    private Vector3 moveToPos = EmptyV3;
    /// <summary>
    /// Multiplied with FIXDEATTIME to form the Lerp factor: 0.01 × 5 = 0.05, so each MoveToTarget
    /// call covers 5% of the remaining distance.
    /// </summary>
    private float moveStrength = 5f;

    public void Init(PlaneLogicInit init)
    {
        // PlaneLogicInit is a class, so this keeps a reference to the caller's object and Damage
        // lowers Life on that object too. The counter restarts, so the first volley waits a full
        // interval.
        logicInit = init;
        CurrentShotTime = 0;
    }

    /// <summary>
    /// 初始化所有子弹点
    /// </summary>
    public List<Vector3> InitShotPoint(Transform shotTf)
    {
        // Replaces any earlier list. Only direct children named exactly Point count, and their
        // local positions become offsets that Shot adds to the plane position.
        ShotListPos = new List<Vector3>();
        int count = shotTf.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = shotTf.GetChild(i);
            if (child.name.Equals(PointName))
            {
                ShotListPos.Add(child.localPosition);
            }
        }
        return ShotListPos;

    }
    public void MoveToTarget(ref Vector3 pos)
    {
        // Eases pos in place. Starting 20 units away, 20 × 0.95^n drops below MinDistance after 59
        // calls; the target then clears, and later calls leave pos alone.
        if (moveToPos != EmptyV3)
        {
            pos = Vector3.Lerp(pos, moveToPos, FIXDEATTIME * moveStrength);
            if (Vector3.Distance(pos, moveToPos) < MinDistance)
            {
                moveToPos = EmptyV3;
            }
        }
    }
    /// <summary>
    /// 设置目标
    /// </summary>
    /// <param name="pos"></param>
    public void SetTheTarget(Vector3 pos)
    {
        moveToPos = pos;
    }

    /// <summary>
    /// 发射子弹
    /// 按y轴的方向（方向向量）发射子弹
    /// </summary>
    public void Shot(Vector3 pos)
    {
        // Type 0 ignores the target, so the zero vector passed here has no effect.
        Shot(pos, Vector3.zero);
    }
    public void Shot(Vector3 pos, Vector3 targetPos, int type = 0)
    {
        // This is a call counter, not real time. Each call at or below the interval adds 0.01, so
        // a BulletIntervarl of 0.05 fires on about every seventh call; float rounding can shift
        // that by one.
        if (CurrentShotTime <= logicInit.BulletIntervarl)
        {
            CurrentShotTime += FIXDEATTIME;
        }
        else
        {
            CurrentShotTime = 0;
            foreach (Vector3 item in ShotListPos)
            {
                // Spawns one bullet per shot point, each at its local offset plus pos.
                Transform tf = PlaneSectionManager.Instance.AddBullet(logicInit.BulletID, logicInit.BulletPath, (item + pos));
                AniBullet bullet = tf.GetComponent<AniBullet>();
                if (bullet != null)
                {
                    // Type 0 uses the configured Direction. Type 1 aims from pos (not from the
                    // shot point) toward targetPos. Any other type leaves the bullet's direction
                    // untouched.
                    switch (type)
                    {
                        case 0:
                            bullet.SetDirection(logicInit.Direction);
                            break;
                        case 1:
                            bullet.SetDirection((targetPos - pos).normalized);
                            break;
                    }
                }
            }
        }
    }

    public void Shot_4D(Vector3 pos)
    {
        Shot_Direction(VectorDirection.V_4D, pos);
    }
    public void Shot_8D(Vector3 pos)
    {
        Shot_Direction(VectorDirection.V_8D, pos);
    }
    public void Shot_12D(Vector3 pos)
    {
        Shot_Direction(VectorDirection.V_12D, pos);
    }
    public void Shot_16D(Vector3 pos)
    {
        Shot_Direction(VectorDirection.V_16D, pos);
    }
    public void Shot_20D(Vector3 pos)
    {
        Shot_Direction(VectorDirection.V_20D, pos);
    }
    public void Shot_24D(Vector3 pos)
    {
        Shot_Direction(VectorDirection.V_24D, pos);
    }
    public void Shot_64D(Vector3 pos)
    {
        Shot_Direction(VectorDirection.V_64D, pos);
    }

    /// <summary>
    /// Uses the same cadence and shared counter as Shot. Every bullet starts at pos itself and
    /// takes one direction from the table, normalized before use.
    /// </summary>
    private void Shot_Direction(Vector3[] V3_Dir, Vector3 pos)
    {
        if (CurrentShotTime <= logicInit.BulletIntervarl)
        {
            CurrentShotTime += FIXDEATTIME;
        }
        else
        {
            CurrentShotTime = 0;
            foreach (Vector3 item in V3_Dir)
            {
                Transform tf = PlaneSectionManager.Instance.AddBullet(logicInit.BulletID, logicInit.BulletPath, pos);
                AniBullet bullet = tf.GetComponent<AniBullet>();
                if (bullet != null)
                {
                    bullet.SetDirection(item.normalized);
                }
            }
        }
    }

    /// <summary>
    /// 按照子弹移动方向移动
    /// </summary>
    public void MoveDirection(ref Vector3 pos)
    {
        // A Lerp from zero with t = 0.01 is 1% of Direction × Speed: Direction (0,1,0) at Speed 10
        // moves pos by 0.1 per call.
        offset = Vector3.Lerp(Vector3.zero, logicInit.MoveDirection(), FIXDEATTIME);
        pos = pos + offset;
    }


    public float GetExplosionEnergy()
    {
        return logicInit.ExplosionEnergy;
    }


    /// <summary>
    /// 伤害处理
    /// </summary>
    /// <returns></returns>
    public bool Damage(float power)
    {
        // Returns true once Life reaches zero or below. Subtraction continues after that, so later
        // calls keep returning true.
        logicInit.Life -= power;
        if (logicInit.Life <= 0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
