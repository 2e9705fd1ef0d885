/*
 * Clips the renderers under this object to a RectMask2D's world-space rectangle and reapplies the
 * clip whenever a ScrollRect scrolls. Init fixes sorting order and collects the materials;
 * SetListener pushes the clip once and then subscribes to scroll changes, and ReleaseListener
 * unsubscribes. Init must run before SetListener, which reaches the ScrollRect through the field
 * Init stores.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class EffectMask : MonoBehaviour 
{
    RectMask2D                  mMask2D;
    ScrollRect                  mScrollRect;
    List<Material>              mMaterial = new List<Material>();

    /// <summary>
    /// Guards against double subscription, so SetListener and ReleaseListener can each be called
    /// repeatedly.
    /// </summary>
    bool                        mIsSet;

    public void Init(RectMask2D mask2D, ScrollRect scrollRect, int orderLayer)
    {
        Renderer[] rs = GetComponentsInChildren<Renderer>();
        for (int i = 0, count = rs.Length; i < count; i++)
        {
            rs[i].sortingOrder = orderLayer + 1;
            // Renderer.materials returns this renderer's own material instances, so the clip
            // values set later affect only these renderers.
            mMaterial.AddRange(rs[i].materials);
        }
        mMask2D = mask2D;
        mScrollRect = scrollRect;
    }

    public void SetListener()
    {
        if (!mIsSet)
        {
            mIsSet = true;
            // The argument is ignored by SetClip; this call applies the clip right away, before
            // any scroll happens.
            SetClip(Vector2.zero);
            mScrollRect.onValueChanged.AddListener(SetClip);
        }
    }

    public void ReleaseListener()
    {
        if (mIsSet)
        {
            mIsSet = false;
            mScrollRect.onValueChanged.RemoveListener(SetClip);
        }
    }

    private void SetClip(Vector2 value)
    {
        if (mMask2D == null)
        {
            return;
        }

        if (mScrollRect == null)
        {
            return;
        }
        Vector3[] o = new Vector3[4];
        mMask2D.GetComponent<RectTransform>().GetWorldCorners(o);

        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so this packs
        // (xMin, yMin, xMax, yMax) of the mask.
        Vector4 v1 = new Vector4(o[0].x, o[0].y, o[2].x, o[2].y);

        foreach (var mat in mMaterial)
        {
            mat.SetVector("_ClipRect", v1);
            mat.SetFloat("_UseClipRect", 1);
        }
    }
}
