/*
 * Radial blur post effect centred on a screen point. ActiveBlur projects a world position to
 * normalised screen coordinates and turns the component on or off. While enabled, OnRenderImage
 * copies the frame to a smaller texture and blurs it toward the centre with shader pass 0. Pass 1
 * then blends the blurred copy over the full-size source by lerpFactor. Without a material, the
 * frame is copied through unchanged.
 */
using UnityEngine;

/// <summary>
/// Camera radial blur.
/// activing cemera radial blur
/// </summary>
public class CameraRadialBlur : PostEffectBase
{
    [Range(0.0f,0.1f)]
    public float blurFactor = 1.0f;          //模糊系数
    [Range(0.0f,2.0f)]
    public float lerpFactor = 0.5f;          //插值系数
    /// <summary>
    /// Used as a bit shift: a value of 2 divides width and height by 4, so a 1920x1080 source is
    /// blurred at 480x270.
    /// </summary>
    public int downSampleFactor = 2;         //降低分辨率
    public Vector3 offsetPos = Vector2.zero; //偏移
    Vector2 blurCenter = new Vector2(0.5f, 0.5f);//模糊中心

    private Camera mCamera;
    private GUIStyle bb;

    void Awake()
    {
        mCamera = this.GetComponent<Camera>();
    }

    void Start()
    {
        bb = new GUIStyle();
        bb.normal.background = null;                    //这是设置背景填充的  
        bb.normal.textColor = new Color(0, 0, 0);       //设置字体颜色的  
        bb.fontSize = 30;                               //当然，这是字体大小  

        // Start disables the component, so no blur runs until ActiveBlur(true, ...) is called.
        ActiveBlur(false, Vector3.zero);
    }

    public void ActiveBlur(bool value, Vector3 pos)
    {
        if (value)
        {
            Vector3 ff = mCamera.WorldToScreenPoint(pos + offsetPos);
            // Dividing by screen size gives 0 to 1 coordinates; a point projected to (960, 540) on
            // a 1920x1080 screen gives the default centre (0.5, 0.5).
            blurCenter = new Vector2(ff.x / Screen.width, ff.y / Screen.height);
        }
        this.enabled = value;
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (_Material)
        {
            RenderTexture rt1 = RenderTexture.GetTemporary(source.width >> downSampleFactor, source.height >> downSampleFactor, 0, source.format);
            RenderTexture rt2 = RenderTexture.GetTemporary(source.width >> downSampleFactor, source.height >> downSampleFactor, 0, source.format);

            //pass0 downsample origin image
            Graphics.Blit(source, rt1);

            //pass1 blur image
            _Material.SetFloat("_BlurFactor", blurFactor);
            _Material.SetVector("_BlurCenter", blurCenter);
            Graphics.Blit(rt1, rt2, _Material, 0);

            _Material.SetTexture("_BlurTex", rt2);
            _Material.SetFloat("_LerpFactor", lerpFactor);

            //pass2 to blend blured image with origin image
            Graphics.Blit(source, destination, _Material, 1);

            // Both temporary textures go back to the pool only after the final blit has used rt2.
            RenderTexture.ReleaseTemporary(rt1);
            RenderTexture.ReleaseTemporary(rt2);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}
