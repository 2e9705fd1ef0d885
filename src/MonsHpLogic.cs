/*
 * Monster HP bar that follows its target on screen. Each frame it projects the target's world
 * position through the scene camera and converts that to a canvas-local point using the canvas
 * camera. It then places the bar 100 units higher and scales it by the target's distance from the
 * player. SetHpUI sets the fill fraction, and pTransTarget must be set or Update only logs and
 * returns.
 */
using UnityEngine;

public class MonsHpLogic : HpLogicBase {
    #region Params
    /// <summary>
    /// Up to 50 units the bar is full size; at 100 or more it is half size.
    /// </summary>
    const float mFullDis = 50;
    const float mHalfDis = 100;
    #endregion
    RectTransform mRTCanvas;
    Camera mCameraCanvas;
    Camera mCamera;

    RectTransform mRectTrans;

    Transform mTransTarget;
    public Transform pTransTarget
    {
        set
        {
            mTransTarget = value;
        }
    }
    #region Common    
    // UI
    UnityEngine.UI.Image mImgHp;
    #endregion
    #region override
    protected override void OnCreate()
    {
        mRTCanvas = UIManager.Instance.pCanvase.GetComponent<RectTransform>();
        mCameraCanvas = UIManager.Instance.pCanvase.worldCamera;
        mCamera = SEHCameraManage.Instance.pCamera;
        mRectTrans = GetComponent<RectTransform>();

        mImgHp = transform.FindChild("Fill").GetComponent<UnityEngine.UI.Image>();
        mImgHp.fillAmount = 1;
    }

    Vector2 mOffsetPos = new Vector2(0, 100);
    void Update()
    {
        if (mTransTarget == null)
        {
            Debug.Log("Target is null");
            return;
        }
        Vector2 monsPos = (Vector2)SEHCameraManage.Instance.pCamera.WorldToScreenPoint(mTransTarget.position);

        Vector2 uiPos = TransformUIPos(monsPos, mRTCanvas, mCameraCanvas);
        Vector2 posTrue = uiPos + mOffsetPos;

        mRectTrans.anchoredPosition = posTrue;

        SetHpScale();
    }

    private Vector2 TransformUIPos(Vector2 value, RectTransform canvasRT, Camera canvasCamera)
    {
        Vector2 newVal = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRT, value, canvasCamera, out newVal);
        return newVal;
    }

    void SetHpScale()
    {
        // Measured from the target to the player's transform.
        float disCamera = Vector3.Distance(mTransTarget.position, SEHCharacterManager.Instance.pPlayer.transform.position);
        if (disCamera <= mFullDis)
        {
            mRectTrans.localScale = Vector3.one;
        }
        else if (disCamera >= mHalfDis)
        {
            mRectTrans.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        else if (disCamera <mHalfDis)
        {
            // Linear between the two limits; at distance 75 the scale is 1 minus 25 times 0.01,
            // which is 0.75.
            float scaleValue = 1 - (float)((disCamera - mFullDis)*0.01);
            mRectTrans.localScale = Vector3.one * scaleValue;
        }
    }
    #endregion

    #region Function
    public void SetHpUI(float value)
    {
        mImgHp.fillAmount = value;
    }
    #endregion
}
