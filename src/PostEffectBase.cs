/*
 * Base for camera post effects. The _Material property builds a material from the assigned shader
 * the first time it is read and caches it. A missing or unsupported shader yields null, which
 * CameraRadialBlur checks before blitting with the material.
 */
using UnityEngine;

/// <summary>
/// Post effect base.
/// 后期特效基类
/// </summary>
[RequireComponent(typeof(Camera))]
public class PostEffectBase : MonoBehaviour
{
    public Shader shader;
    private Material _material;

    public Material _Material
    {
        get
        {
            // A null result is not cached, so every read retries creation while the shader is
            // missing or unsupported.
            if (_material == null)
            {
                _material = GenerateMaterial(shader);
            }
            return _material;
        }
    }

    /// <summary>
    /// 创建材质
    /// </summary>
    protected Material GenerateMaterial(Shader shader)
    {
        //先判断shader是否已经赋值
        if (shader == null)
        {
            return null;
        }

        //是否支持shader
        if (!shader.isSupported)
        {
            return null;
        }
        
        Material material = new Material(shader);
        // DontSave keeps this runtime material out of the saved scene and stops it being unloaded
        // on scene changes.
        material.hideFlags = HideFlags.DontSave;

        if (material)
        {
            return material;
        }

        return null;
    }

    /// <summary>
    /// 后期特效，是否是正常的屏幕特效
    /// </summary>
    protected bool IsSystemSupport()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            return false;
        }
        return true;
    }
}
