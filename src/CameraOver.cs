/*
 * Plays a failure camera move on the CamParent child. It swings around the Target child until its
 * local yaw is 180, while lowering to a height of 1.5, and then calls the end action once.
 * ActiveOver arms both parts and zeroes the starting yaw. FixedUpdate runs the swing and the
 * descent side by side, each ending on its own, and the callback is fired and cleared only when
 * both have finished.
 */
using UnityEngine;
using System;

/// <summary>
/// 摄像机失败
/// 抬头
/// </summary>
public class CameraOver : MonoBehaviour
{
    private Transform mTrans;
    private Transform mTransCamParent;
    private Transform mTransTarget;

    private bool mIsPlay;
    private bool mIsRota;
    private bool mIsDown;
    private Action<bool> mEndAction;

    void Awake()
    {
        mTrans = transform;
        mTransCamParent = mTrans.FindChild("CamParent");
        mTransTarget = mTrans.FindChild("Target");
    }

    /// <summary>
    /// 触发
    /// </summary>
    public void ActiveOver(Action<bool> action)
    {
        mIsPlay = true;
        mIsRota = true;
        mIsDown = true;
        mEndAction = action;

        // Zeroing yaw first gives the swing a known start, 180 degrees from its goal.
        Vector3 angOrigin = mTransCamParent.localEulerAngles;
        angOrigin.y = 0;
        mTransCamParent.localEulerAngles = angOrigin;
    }

    void FixedUpdate()
    {
        if (mIsPlay)
        {
            if (mIsRota)
            {
                // At 60 degrees per second and a 0.02 s step, this is 1.2 degrees a step, which
                // stays under the 2 degree stop window.
                mTransCamParent.RotateAround(mTransTarget.position, -Vector3.up, Time.deltaTime * 60);
                if (Mathf.Abs(mTransCamParent.localEulerAngles.y - 180) < 2)
                {
                    // On arrival, the sideways offset left by orbiting is cleared and yaw is
                    // snapped to exactly 180.
                    mTransCamParent.localPosition = new Vector3(0, mTransCamParent.localPosition.y, mTransCamParent.localPosition.z);
                    mTransCamParent.localEulerAngles = new Vector3(mTransCamParent.localEulerAngles.x, 180, mTransCamParent.localEulerAngles.z);
                    mIsRota = false;
                }
                // Each swing step also eases pitch toward zero while keeping yaw and roll; the
                // easing stops when the swing ends, so pitch may not reach zero.
                mTransCamParent.localRotation = Quaternion.Lerp(mTransCamParent.localRotation, Quaternion.Euler(0, mTransCamParent.localEulerAngles.y, mTransCamParent.localEulerAngles.z), Time.deltaTime * 2);
            }
            if (mIsDown)
            {
                // Translate works in the object's own space, so the descent follows its tilted
                // down axis, while the stop test uses local height.
                mTransCamParent.Translate(Vector3.down * Time.deltaTime * 2);
                if (mTransCamParent.localPosition.y <= 1.5f)
                {
                    mTransCamParent.localPosition = new Vector3(mTransCamParent.localPosition.x, 1.5f, mTransCamParent.localPosition.z);
                    mIsDown = false;
                }
            }
            if (!mIsRota && !mIsDown)
            {
                mIsPlay = false;
                if (mEndAction != null)
                {
                    mEndAction(true);
                    mEndAction = null;
                }
            }
        }
    }
}
