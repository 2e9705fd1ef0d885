/*
 * Screen wave post effect. ActiveCameraWave enables the component and stamps a start time.
 * OnRenderImage feeds the shader the tuning values, a fixed screen-centre origin and a wave radius
 * that grows with elapsed time. Update switches the component off once pTotalHide seconds have
 * passed since activation, and Start disables it unless pIsDefaultActive is set.
 */
using UnityEngine;

/// <summary>
/// 摄像机震动
/// 以start屏幕中心为起点，距离算出距离因子，计算起点距离，当起点距离为0的时候，就归0了，乘一个数，不然达不到震动效果
/// </summary>
public class CameraWave : PostEffectBase
{
    /// <summary>
    /// 震动数值，>1  震动幅度越小
    /// </summary>
    public float distanceFactor = 60.0f;
    /// <summary>
    /// 震动数值，&lt; 0  震动幅度越小
    /// </summary>
    public float timeFactor = -30.0f;
    /// <summary>
    /// 消失震动数值，值越大震动最终值幅度越大
    /// </summary>
    public float totalFactor = 1.0f;

    /// <summary>
    /// 震动区域大小
    /// </summary>
    public float waveWidth = 0.3f;
    /// <summary>
    /// 震动波动大小
    /// </summary>
    public float waveSpeed = 0.3f;
    /// <summary>
    /// 震中心点
    /// </summary>
    private Vector4 startPos = new Vector4(0.5f, 0.5f, 0, 0);

    private float waveStartTime;
	/// <summary>
	/// 默认不播放摄像机震动
	/// </summary>
	public bool pIsDefaultActive = false;

    void Start()
    {
		this.enabled = pIsDefaultActive;
    }

    /// <summary>
    /// 激活摄像机震动，也可以后期添加一个震动的方向和位置
    /// </summary>
    public void ActiveCameraWave()
    {
        this.enabled = true;
        // Resetting the timer restarts the pTotalHide countdown, so a new trigger during a running
        // wave extends it.
        mHideTimer = 0;
        waveStartTime = Time.time;
    }

    /// <summary>
    /// 摄像机震动逻辑
    /// 消散时间
    /// </summary>
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // The radius grows linearly: with waveSpeed 0.3, it is 0.3 one second after activation and
        // 0.6 after two.
        float curWaveDistance = (Time.time - waveStartTime) * waveSpeed;

        _Material.SetFloat("_distanceFactor", distanceFactor);
        _Material.SetFloat("_timeFactor", timeFactor);
        _Material.SetFloat("_totalFactor", totalFactor);
        _Material.SetFloat("_waveWidth", waveWidth);
        _Material.SetFloat("_curWaveDis", curWaveDistance);

        _Material.SetVector("_startPos", startPos);

        Graphics.Blit(source, destination, _Material);
    }

    /// <summary>
    /// 设置摄像机震动消散时间
    /// </summary>
    public float pTotalHide = 2;
    private float mHideTimer = 0;
    void Update()
    {
        // Update runs only while the component is enabled, so the timer advances only while the
        // effect is shown.
        mHideTimer += Time.deltaTime;
        if(mHideTimer >= pTotalHide)
        {
            this.enabled = false;
        }
    }
}
