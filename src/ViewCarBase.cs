/*
 * Moves a prop forward along its own facing with a CharacterController, optionally falling until
 * it lands, and stops forward motion after a set distance. Nothing moves until the first
 * UpdateState call sets mLock. From then on, FixedUpdate runs the ground check, speed and distance
 * logic in that order, then moves by the local velocity rotated into world space.
 */
using UnityEngine;
using RewrieteInspector;

public class ViewCarBase : PropBase
{
    #region Parameter
    [Rename("速度")]
    public float pSpeed = 10f;
    [Rename("初始朝向角度")]
    public Vector3 pAngle = Vector3.zero;
    [Rename("行驶距离")]
    public float pDisDrive = 10f;

    [Rename("是否受重力影响")]
    public bool pIsGravity;
    [Rename("距地面高度（需要重力）")]
    public float pHeight = 0f;
    #endregion

    private Transform mTrans;
    private CharacterController mController;
    /// <summary>
    /// When true, movement is allowed; UpdateState sets it once and it is never cleared here.
    /// </summary>
    private bool mLock;
    private Vector3 mCurVelocity;
    private Quaternion mCurQuat;
    private Vector3 mMoveDir;

    private bool mIsGround;
    private Vector3 mPosStart;

    // 初始化
    public override void Init()
    {
        base.Init();
        mTrans = transform;
        mController = GetComponent<CharacterController>();
        // 速度归零
        mCurVelocity = Vector3.zero;
        // 不在地面上
        mIsGround = false;
        //开始位置
        mPosStart = mTrans.position;        
    }

    // 逻辑
    protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateState(deltaTime, pos, state, section);

        // 外部解锁 
        if (!mLock)
            mLock = true;
    }

    private void FixedUpdate()
    {
        if (!mLock)
            return;

        OnFixedUpdate();

        mCurQuat = mTrans.rotation;
        // Velocity is kept in local axes, so z is always the car's forward and y its own up.
        mMoveDir = mCurQuat * mCurVelocity;
        mController.Move(mMoveDir);
    }

    private void OnFixedUpdate()
    {
        // 地面检测
        RayCheckGround();
        // 速度值逻辑
        SpeedValueLogic();
        // 检测行驶距离
        CheckDisancte();
    }

    ////////////////逻辑分块

    private void RayCheckGround()
    {
        // 重力 && 不在地面上
        if (pIsGravity && !mIsGround)
        {
            // 中心射线检测
            RaycastHit hit;
            // Casts 0.28 units along local down, against layer 13 only. On a hit, the car snaps to
            // pHeight above the hit point and mIsGround stays true, so gravity no longer applies.
            if (Physics.Raycast(mTrans.position, GetDownDir(), out hit, 0.28f, 1 << 13))
            {
                mIsGround = true;
                Vector3 vec = mTrans.position;
                vec.y = hit.point.y + pHeight;
                mTrans.position = vec;
                mCurVelocity.y = 0f;
            }
            else
            {
                // With a 0.02 s fixed step, falling adds 0.14 per step, giving drops of 0.14, 0.28
                // and 0.42 over three steps.
                mCurVelocity.y -= GetCaculate(7);
            }
        }
    }

    private void SpeedValueLogic()
    {
        // Set again every step, so CheckDisancte must clear it afterwards each time. With pSpeed
        // 10 and a 0.02 s step, the car moves 0.2 per step.
        mCurVelocity.z = GetCaculate(pSpeed);
    }

    private void CheckDisancte()
    {        
        // Uses straight-line distance from the Init position, vertical drop included; only forward
        // motion stops, and falling continues.
        if (Vector3.Distance(mPosStart, mTrans.position) >= pDisDrive)
        {
            //清空速度值
            mCurVelocity.z = 0f;
        }
    }    
    
    /// 获取自身下方方向
    private Vector3 GetDownDir()
    {
        return mTrans.up * (-1);
    }

    /// 位移计算
    private float GetCaculate(float value)
    {
        return Time.deltaTime * value;
    }

	#region 触发方法, 在编辑器中使物体强制按照设置的角度初始化
	private void OnValidate()
	{
		// OnValidate can run in the editor before Init, so mTrans may still be unset.
		if (mTrans == null)
			mTrans = transform;
		mTrans.localEulerAngles = pAngle;
	}
	#endregion

}
