/*
 * Base for single-player behaviours that wraps the Unity callbacks in overridable hooks. OnCreate
 * runs on Awake and OnShow on each enable, while OnUpdate and OnFixedUpdate run every frame and
 * physics step. Throttled hooks run every fourth frame and every sixth physics step, and enabling
 * resets both throttle counters.
 */
using UnityEngine;

/// <summary>
/// 单机模式下的类的基类
/// </summary>
public class SEHBase : MonoBehaviour
{
    protected Transform mTrans;
    private int mUpdateFrame;
    private int mFixeUpdateFrame;

    private void Awake()
    {
        // mTrans is cached before OnCreate, so overrides can already use it.
        mTrans = transform;
        OnCreate();
    }

    /// <summary>
    /// 重写
    /// </summary>
    protected virtual void OnCreate()
    {
    }

    private void OnEnable()
    {
        mUpdateFrame = 0;
        mFixeUpdateFrame = 0;
        OnShow();
    }

    protected virtual void OnShow()
    {
    }

    private void Update()
    {
        OnUpdate();
        mUpdateFrame++;
        // OnLimitUpdate fires on the 4th, 8th and 12th frames after enabling, and so on, after
        // that frame's OnUpdate.
        if (mUpdateFrame >= 4)
        {
            mUpdateFrame = 0;
            OnLimitUpdate();
        }
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void OnLimitUpdate()
    {

    }

    private void FixedUpdate()
    {
        OnFixedUpdate();
        mFixeUpdateFrame++;
        if (mFixeUpdateFrame >= 6)
        {
            mFixeUpdateFrame = 0;
            OnLimitFixedUpdate();
        }
    }

    protected virtual void OnFixedUpdate()
    {
    }

    protected virtual void OnLimitFixedUpdate()
    {
    }

    /// <summary>
    /// Scales a per-second rate to the current frame: 10 with a 0.02 s frame gives 0.2.
    /// </summary>
    protected float GetCaculate(float value)
    {
        return Time.deltaTime * value;
    }

    /// <summary>
    /// 获得当前的向下的方向
    /// </summary>
    protected Vector3 GetDownDir()
    {
        return mTrans.up * -1;
    }

    /// <summary>
    /// 判断目标物体是否在自己前面
    /// </summary>
    protected bool TargetDirection(Transform selfTrans, Transform targetTrans)
    {
        bool ret = false;
        Vector3 normalDir = targetTrans.position - selfTrans.position;
        // A dot product of exactly zero counts as in front, so a target directly to the side
        // returns true.
        ret = Vector3.Dot(selfTrans.forward, normalDir.normalized) >= 0;
        return ret;
    }

    /// <summary>
    /// 判断目标物体是否在自己前面
    /// </summary>
    protected bool TargetDirection(Vector3 selfPoint, Vector3 targetPoint)
    {
        // Compares the two vectors as directions, not as points relative to each other, and a zero
        // dot product counts as not in front, unlike the Transform overload.
        return Vector3.Dot(selfPoint, targetPoint) > 0;
    }
}
