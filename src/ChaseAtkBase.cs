/*
 * Moves a pooled object forward along z each physics step at a fixed speed plus the player's
 * current speed. It can also spin its Model child, and optionally its Collider child, about one
 * axis. Once it is more than 50 units ahead of the player it is hidden and despawned. Awake caches
 * the child transforms and the Rigidbody, and OnEnable resets the children and binds the player.
 * Subclasses hook in through OnInit and RewriteMoveLogic.
 */
using UnityEngine;
using RewrieteInspector;

/// <summary>
/// 追逐攻击
/// </summary>
public class ChaseAtkBase : MonoBehaviour
{
    protected Transform mTrans;
    protected Transform mTransModel;
    protected Transform mTransCollider;
    protected Rigidbody mRigidBody;

    /// <summary>
    /// Read from the character manager on every enable; while it is null, FixedUpdate does nothing.
    /// </summary>
    private UserCtl mPlayer;
    /// <summary>
    /// 是否使用旋转
    /// </summary>
    [Rename("是否使用旋转")]
    public ERotaType pERotaType = ERotaType.None;
    /// <summary>
    /// 旋转速度
    /// </summary>
    [Rename("旋转速度")]
    public float pRotaSpeed = 20f;
    /// <summary>
    /// 碰撞盒是否跟随旋转
    /// </summary>
    [Rename("碰撞盒是否跟随旋转")]
    public bool pIsColliderRota = true;

    /// <summary>
    /// 水平速度
    /// </summary>
    [Rename("水平速度")]
    public float pHorizontalVal = 100;
    /// <summary>
    /// Only z is written each step, so x and y stay as a subclass sets them.
    /// </summary>
    protected Vector3 pSpeed = Vector3.zero;

    private void Awake()
    {
        mTrans = this.transform;
        mTransModel = mTrans.FindChild("Model");
        mTransCollider = mTrans.FindChild("Collider");
        mRigidBody = mTrans.GetComponent<Rigidbody>();
    }

    private void OnEnable()
    {
        mPlayer = SEHCharacterManager.Instance.pPlayer;
        int n = mTrans.childCount;
        // Resets every direct child's local pose so a reused pooled instance does not keep the
        // spin from its previous life.
        for (int i = 0; i < n; ++i)
        {
            mTrans.GetChild(i).localPosition = Vector3.zero;
            mTrans.GetChild(i).localRotation = Quaternion.identity;
        }
        OnInit();
    }

    protected virtual void OnInit()
    { }

    private void FixedUpdate()
    {
        if (mPlayer == null)
        {
            return;
        }
        // Example: with pHorizontalVal 100 and a player speed of 30, z speed is 130, so
        // RewriteMoveLogic moves 2.6 units in a 0.02 s fixed step.
        pSpeed.z = pHorizontalVal + mPlayer.GetPlayerCurSpeed();
        MoveLogic();
        RotaLogic();
    }

    /// <summary>
    /// 移动
    /// </summary>
    private void MoveLogic()
    {
        // Recycling does not end this step; RewriteMoveLogic still runs after the object is
        // deactivated.
        if (mTrans.position.z - mPlayer.transform.position.z > 50)
        {
            NotifyRecycle();
        }
        RewriteMoveLogic();
    }

    /// <summary>
    /// 重写移动
    /// </summary>
    protected virtual void RewriteMoveLogic()
    {
        mRigidBody.MovePosition(mTrans.position + pSpeed * Time.deltaTime);
    }

    /// <summary>
    /// 回收
    /// </summary>
    private void NotifyRecycle()
    {
        gameObject.SetActive(false);
        GameSpawnManager.Instance.DespawnEffect(mTrans);
    }

    /// <summary>
    /// 炸弹旋转
    /// </summary>
    private void RotaLogic()
    {
        switch (pERotaType)
        {
            case ERotaType.X:
                mTransModel.Rotate(Vector3.right * pRotaSpeed * Time.deltaTime);
                if (pIsColliderRota)
                {
                    mTransCollider.Rotate(Vector3.right * pRotaSpeed * Time.deltaTime);
                }
                break;
            case ERotaType.Y:
                // Y spin uses Vector3.down, so a positive pRotaSpeed turns about the negative
                // axis, while X and Z spin about their positive axes.
                mTransModel.Rotate(Vector3.down * pRotaSpeed * Time.deltaTime);
                if (pIsColliderRota)
                {
                    mTransCollider.Rotate(Vector3.down * pRotaSpeed * Time.deltaTime);
                }
                break;
            case ERotaType.Z:
                mTransModel.Rotate(Vector3.forward * pRotaSpeed * Time.deltaTime);
                if (pIsColliderRota)
                {
                    mTransCollider.Rotate(Vector3.forward * pRotaSpeed * Time.deltaTime);
                }
                break;

        }
    }

    /// <summary>
    /// 旋转方向类型
    /// </summary>
    public enum ERotaType
    {
        None,
        X,
        Y,
        Z
    }
}
