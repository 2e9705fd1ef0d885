/*
 * Pet model shown above a character. Init must run first: it hides the effect children, caches the
 * Animator on the first child, and attaches a shadow. Show and Hide toggle the object and track
 * that state. DisplayPetAni fires Animator triggers, and DisplayEft swaps the animated model for
 * the first effect.
 */
using UnityEngine;

// 头顶宠物模型
public class UIPetModel : MonoBehaviour
{
    private Transform mTrans;
    private Transform mTransEft;

    private string mPetName;
    public string pPetName
    {
        get { return mPetName; }
    }

    /// <summary>
    /// Starts false whatever the object's active state is, and only changes when Show or Hide
    /// actually flips it.
    /// </summary>
    private bool mIsShow = false;
    public bool pIsShow
    {
        get { return mIsShow; }
    }

    private Animator mAnimator;

    public void Init(string name)
    {
        mTrans = this.transform;

        mTransEft = mTrans.FindChild("Effect");

        if(mTransEft != null)
        {
            for(int i = 0, len = mTransEft.childCount; i < len; ++i)
            {
                mTransEft.GetChild(i).gameObject.SetActive(false);
            }
        }

        mPetName = name;

        // Read before the shadow is parented, so child 0 is still the model.
        mAnimator = transform.GetChild(0).GetComponent<Animator>();

        Object prefabs = Resources.Load("Prefabs/MSHero/SEHUIShadow");
        GameObject gObj = Instantiate(prefabs) as GameObject;
        Transform t = gObj.transform;
        t.SetParent(mTrans);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        // The shadow is scaled to 0.6 and its inner child to 2, giving about 1.2 relative to the
        // pet.
        t.localScale = Vector3.one * 0.6f;

        Transform tt = t.GetChild(0);
        tt.localRotation = Quaternion.Euler(new Vector3(10.7f, -24.45f, -3.47f));
        tt.localScale = Vector3.one * 2;
    }

    public void Show()
    {
        if (this.gameObject.activeSelf)
            return;

        mIsShow = true;
        this.gameObject.SetActive(mIsShow);
    }

    public void Hide()
    {
        if (!this.gameObject.activeSelf)
            return;

        mIsShow = false;
        this.gameObject.SetActive(mIsShow);
    }

    // 播放宠物动画
    public void DisplayPetAni(string aniName)
    {
        if (mAnimator == null)
            return;

        // The trigger name gets "Trigger" appended, so "Idle" fires "IdleTrigger".
        mAnimator.SetTrigger(aniName + "Trigger");
    }

    // 释放
    public void Release()
    {
        Destroy(this.gameObject);
    }

    public void DisplayEft()
    {
        if(mTransEft != null)
        {
            // Uses mAnimator without a null check, so Init must already have found an Animator on
            // the model.
            mAnimator.gameObject.SetActive(false);
            mTransEft.GetChild(0).gameObject.SetActive(true);
        }
    }
}
