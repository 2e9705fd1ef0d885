using UnityEngine;

public class RenderShadowBehaviour : MonoBehaviour {

    /// <summary>
    /// 渲染阴影
    /// </summary>
    private RenderShadow mRenderShadow;



    /// <summary>
    /// 拿到渲染阴影的类
    /// </summary>
    /// <param name="rs"></param>
    public void SetRenderShadow(RenderShadow rs)
    {
        mRenderShadow = rs;
    }


    /// <summary>
    /// 渲染完成后
    /// </summary>
    public void OnPostRender()
    {
        // Unity calls this after the attached camera renders; with no RenderShadow set yet it does
        // nothing.
        if (mRenderShadow == null)
        {
            return;
        }

        mRenderShadow.OnPostRender();
    }
}
