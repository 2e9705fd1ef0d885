/*
 * Eases the main-scene camera toward a target local position and rotation, with each channel
 * moving independently. StartMove sets the targets. Update closes a fraction of the gap each frame
 * and snaps once close. Release stops both moves and turns the camera off. Instance points at the
 * most recently awakened manager.
 */
using UnityEngine;

/// <summary>
/// 主界面场景的相机: 挂在相机的父节点上, 相机是它下面的第一个 Camera.
/// StartMove 让相机在几帧内移到指定的位置和角度
/// </summary>
public class UISceneCameraManager : MonoBehaviour
{
    public static UISceneCameraManager Instance;

    public Transform pCameraParent;
    public Camera pCamera;
    public Transform pCameraTrans;

    private Vector3 mTargetPos;
    private Vector3 mTargetAngle;
    private bool mIsMovePos;
    private bool mIsMoveAngle;
    private float mSpeed;

    void Awake()
    {
        Instance = this;
        pCameraParent = transform;
        pCamera = GetComponentInChildren<Camera>();
        pCameraTrans = pCamera.transform;
    }

    void OnDestroy()
    {
        // Clears only while this is still the registered instance, so a newer manager's Awake is
        // not undone.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public Camera GetActiveCam()
    {
        return pCamera;
    }

    /// <summary>
    /// 移动相机: isMovePos/isMoveAngle 选择是否移动位置/角度, speed 越大越快 (每秒走剩余距离的 speed 倍)
    /// </summary>
    public void StartMove(Vector3 pos, bool isMovePos, Vector3 angle, bool isMoveAngle, int speed)
    {
        mTargetPos = pos;
        mTargetAngle = angle;
        mIsMovePos = isMovePos;
        mIsMoveAngle = isMoveAngle;
        // A new call replaces the target mid-move; a speed of 0 keeps t at 0 and the camera still.
        mSpeed = speed;
    }

    /// <summary>
    /// 交出相机 (进入游戏): 停止移动并关掉相机
    /// </summary>
    public void Release()
    {
        mIsMovePos = false;
        mIsMoveAngle = false;
        pCamera.gameObject.SetActive(false);
    }

    void Update()
    {
        // Uses scaled time, so the move halts while timeScale is 0. At 60 fps and speed 5, t is
        // about 0.083, which closes about 8% of the remaining gap per frame; if deltaTime times
        // speed is 1 or more, the camera jumps straight to the target.
        float t = Mathf.Clamp01(Time.deltaTime * mSpeed);
        if (mIsMovePos)
        {
            pCameraTrans.localPosition = Vector3.Lerp(pCameraTrans.localPosition, mTargetPos, t);
            // Snaps within 0.01 units (and within 0.1 degrees below), because the easing on its
            // own only approaches the target.
            if (Vector3.Distance(pCameraTrans.localPosition, mTargetPos) < 0.01f)
            {
                pCameraTrans.localPosition = mTargetPos;
                mIsMovePos = false;
            }
        }
        if (mIsMoveAngle)
        {
            Quaternion target = Quaternion.Euler(mTargetAngle);
            pCameraTrans.localRotation = Quaternion.Slerp(pCameraTrans.localRotation, target, t);
            if (Quaternion.Angle(pCameraTrans.localRotation, target) < 0.1f)
            {
                pCameraTrans.localRotation = target;
                mIsMoveAngle = false;
            }
        }
    }
}
