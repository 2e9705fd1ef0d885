/*
 * Each frame places a shadow under a target at the ground height found by a downward raycast,
 * turned opposite the target's yaw. The shadow shrinks as the target rises above it and can
 * optionally fade as well. SetScale and pTransTarget must be set before Update runs. The height
 * ratio computed in Update feeds both CulScale and CulAlpha.
 */
using UnityEngine;
using RewrieteInspector;

/// <summary>
/// 追逐影子
/// </summary>
public class SEHAIShadow : MonoBehaviour
{
    private Transform myTrans;
    private Transform mTransTarget;
    /// <summary>
    /// 位置偏移调整
    /// </summary>
    [Rename("位置偏移调整")]
    public Vector3 pPosOffset = Vector3.zero;
    /// <summary>
    /// 默认距离
    /// </summary>
    [Rename("默认距离")]
    public float pDis = 2.0f;
    /// <summary>
    /// Full-size scale given through SetScale; CulScale never lets x or z grow past these values.
    /// </summary>
    private Vector3 mInitScale;
    private Vector3 mPos;
    /// <summary>
    /// 是否高度决定透明度
    /// </summary>
    [Rename("是否高度决定透明度")]
    public bool pIsAltitude = false;
    /// <summary>
    /// Ratio pDis divided by the target's height above the shadow, from 0 up to 1.
    /// </summary>
    private float mDisPer;
    private Color mCurColor;
    private Material mCurMat;
    /// <summary>
    /// 是否采用高度检测
    /// </summary>
    [Rename("是否采用高度检测")]
    public bool pIsRayGround = true;
    /// <summary>
    /// 最大透明度
    /// </summary>
    [Rename("最大透明度")]
    public float pMaxAlpha = 0.3f;

    public Transform pTransTarget
    {
        set { mTransTarget = value; }
    }

    private void Awake()
    {
        myTrans = this.transform;
        mCurMat = GetComponent<MeshRenderer>().material;
    }

    /// <summary>
    /// 设置初始尺寸
    /// </summary>
    /// <param name="scale"></param>
    public void SetScale(Vector3 scale)
    {
        mInitScale = scale;
    }

    private void Update()
    {
        // With no target, the shadow logs an error every frame and stays where it is.
        if (mTransTarget == null)
        {
            Debug.LogError("影子目标空");
            return;
        }
        mPos = mTransTarget.position;
        RayCheckGround();
        // Heights at or below pDis count as pDis, giving a ratio of 1. Example: with pDis 2 and
        // the target 4 above, the ratio is 0.5, and SetScale(1.8,1,1.8) yields an x and z scale of
        // 0.9.
        float dis = Mathf.Abs(mTransTarget.position.y - myTrans.position.y);
        if (dis <= pDis)
            dis = pDis;
        mDisPer = pDis / dis;
        CulScale();
        if(pIsAltitude)
            CulAlpha();
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pShaderOffsetChange)
        {
            mCurMat.SetVector("_QOffset", MonoSingleton<ActivityOnlineCtl>.Instance.pShaderOffset);
        }
    }

    /// <summary>
    /// 射线检测最底层的地面高度
    /// </summary>
    private void RayCheckGround()
    {
        if (pIsRayGround)
        {
            RaycastHit hit;
            // Casts from 0.5 above the target's pivot against layers 22, 18 and 13; with no hit,
            // the shadow's y is set to -1000.
            if (Physics.Raycast(mTransTarget.position + new Vector3(0, 0.5f, 0), Vector3.down, out hit, float.MaxValue, (1 << 22 | 1 << 18 | 1 << 13)))
            {
                mPos.y = hit.point.y;
            }
            else
            {
                mPos.y = -1000f;
            }
            myTrans.position = mPos + pPosOffset;
            // Yaw is turned 180 degrees from the target, z tilt is copied and x tilt is dropped.
            myTrans.eulerAngles = new Vector3(0, mTransTarget.eulerAngles.y + 180, mTransTarget.eulerAngles.z);
        }
        else
        {
            myTrans.position = mPos + pPosOffset;
            myTrans.eulerAngles = new Vector3(0, mTransTarget.eulerAngles.y + 180, mTransTarget.eulerAngles.z);
        }
    }

    /// <summary>
    /// 计算缩放
    /// </summary>
    private void CulScale()
    {
        Vector3 scale = new Vector3(mInitScale.x * mDisPer, mInitScale.y, mInitScale.z * mDisPer);
        // Clamps x and z between 0.1 and the initial size, so a very high target still leaves a
        // small shadow.
        AdjustData(ref scale.x, mInitScale.x, 0.1f);
        AdjustData(ref scale.z, mInitScale.z, 0.1f);
        myTrans.localScale = scale;
    }

    /// <summary>
    /// Clamps val in place into the range minVal to maxVal; note that the maximum is passed before
    /// the minimum.
    /// </summary>
    private void AdjustData(ref float val, float maxVal, float minVal)
    {
        if (val > maxVal)
        {
            val = maxVal;
        }
        else if (val < minVal)
        {
            val = minVal;
        }
    }

    private void CulAlpha()
    {
        float alpha = pMaxAlpha * mDisPer;
        // Example: with pMaxAlpha 0.3, a ratio of 0.5 gives 0.15 and is kept, while 0.4 gives 0.12
        // and hides the shadow fully.
        if (alpha <= 0.13f)
        {
            alpha = 0;
        }
        AdjustData(ref alpha, pMaxAlpha, 0);
        mCurColor.a = alpha;
        mCurMat.SetColor("_TintColor", mCurColor);
    }
}
