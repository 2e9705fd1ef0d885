/*
 * Orbits this object around a target about the world up axis until its local rotation comes within
 * 2 degrees of a goal angle, then snaps to that angle and reports done. InitAround copies the pose
 * and field of view of an existing camera onto the child camera and arms the orbit. FixedUpdate
 * drives the orbit, and ResetTrans puts the rig back at its local origin and hides it.
 */
using UnityEngine;
using System;

/// <summary>
/// 摄像机轨迹
/// 绕target转
/// </summary>
public class CameraAround : MonoBehaviour
{
    private Transform mTrans;
    private Camera mCamAround;

    private bool mIsAround;
    private Transform mTransTarget;

    private Vector3 mAngDefault = new Vector3(0, 180, 0);
    private Vector3 mAngVal;
    private float mSpeedVal = 20;
    private Action<bool> mActAroundDone;

    void Awake()
    {
        mTrans = transform;
        // The orbiting camera is expected on the first child.
        mCamAround = mTrans.GetChild(0).GetComponent<Camera>();
    }

    public void InitAround(Camera camOrigin, Transform target, Vector3 angVal, bool isDefault = true,Action<bool> actDone = null, float speedVal = 20)
    {
        if (camOrigin != null)
        {
            mCamAround.transform.position = camOrigin.transform.position;
            mCamAround.transform.rotation = camOrigin.transform.rotation;
            mCamAround.fieldOfView = camOrigin.fieldOfView;
        }
        mAngVal = angVal;
        // With isDefault left true, the passed angVal is discarded and the goal becomes (0, 180,
        // 0).
        if(isDefault)
        {
            mAngVal = mAngDefault;
        }
        mSpeedVal = speedVal;
        mActAroundDone = actDone;
        
        mTransTarget = target;
        // A null target leaves mIsAround as it was, so no new orbit starts.
        if (mTransTarget != null)
        {
            mIsAround = true;
        }
    }

    void FixedUpdate()
    {
        if (mIsAround)
        {
            // At the default speed of 20 and a 0.02 s step, this turns 0.4 degrees per step.
            mTrans.RotateAround(mTransTarget.position, Vector3.up, -mSpeedVal * Time.deltaTime);

            // The stop window is 2 degrees, so one step must turn less than that or the target is
            // skipped. On stop the rotation snaps to the target angle, and the
            // callback always gets true.
            if (Quaternion.Angle(mTrans.localRotation, Quaternion.Euler(mAngVal)) < 2)
            {
                mIsAround = false;
                mTrans.localRotation = Quaternion.Euler(mAngVal);
                if (mActAroundDone != null)
                {
                    mActAroundDone(true);
                }
            }
        }
    }

    /// <summary>
    /// 重置摄像机参数
    /// </summary>
    public void ResetTrans()
    {
        // Position and rotation are reset before hiding, so a later orbit starts from the rig's
        // local origin.
        mTrans.transform.localPosition = Vector3.zero;
        mTrans.transform.localRotation = Quaternion.identity;
        mTrans.transform.gameObject.SetActive(false);
    }
}
