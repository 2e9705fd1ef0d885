/*
 * Wraps one character model for UI display. It loads the prefab from Resources by id, instantiates
 * it under a given parent with a uniform scale, and adds a shadow child. Show, Hide and Release
 * then act on that instance. If loading fails the object stays null, and those three methods do
 * nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UICharacter
{
    //角色模型路径
    private const string CHARACTER_PATH = "Prefabs/Characters/{0}_UI";

    //角色模型
    private GameObject mCharacterObject;

    //动画播放器
    private Animator mAnimator;

    private Transform mTransform;

    private Transform mTransParent;

    private float mScale;

    /// <summary>
    /// These properties forward straight to the instance's transform with no null check, so they
    /// need a successful Init.
    /// </summary>
    public Transform parent
    {
        get { return mCharacterObject.transform.parent; }
        set { mCharacterObject.transform.SetParent(value); }
    }

    public Vector3 localPosition
    {
        get { return mCharacterObject.transform.localPosition; }
        set { mCharacterObject.transform.localPosition = value; }
    }

    public Quaternion localRotation
    {
        get { return mCharacterObject.transform.localRotation; }
        set { mCharacterObject.transform.localRotation = value; }
    }

    public Vector3 localScale
    {
        get { return mCharacterObject.transform.localScale; }
        set { mCharacterObject.transform.localScale = value; }
    }
    public Animator pAnimator { get { return mAnimator; } }
    public Transform pTransform { get { return mTransform; } }

    //初始化角色
    public bool Init(string characterId, Transform parent, float scale)
    {
        // Parent and scale are stored before OnInit, because OnInit reads them from these fields.
        mTransParent = parent;
        mScale = scale;
        return OnInit(characterId);
    }

    //初始化角色
    protected bool OnInit(string characterId)
    {
        // With id "1101" the path becomes "Prefabs/Characters/1101_UI".
        Object prefab = Resources.Load(string.Format(CHARACTER_PATH, characterId));
        mCharacterObject = null == prefab ? null : UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (null == mCharacterObject)
        {
            Logger.Error("Missing Object " + string.Format(CHARACTER_PATH, characterId));
            return false;
        }
        mCharacterObject.name = characterId + "_UI";

        mTransform = mCharacterObject.transform;

        //把当前角色设为selector的子节点
        mTransform.SetParent(mTransParent);

        //对角色的位置，旋转，缩放做初始化
        mTransform.localPosition = Vector3.zero;
        mTransform.localRotation = Quaternion.identity;
        // The scale is applied on all three axes; 1.4 gives (1.4, 1.4, 1.4).
        mTransform.localScale = Vector3.one * mScale;


        //保存角色的动画控制器
        mAnimator = mCharacterObject.transform.GetChild(0).GetComponent<Animator>();

        // The shadow is parented to the model, so it inherits the model's scale and is shown and
        // hidden with it.
        Object objShadow = Resources.Load("Prefabs/MSHero/SEHUIShadow");
        GameObject obShadow = UnityEngine.Object.Instantiate(objShadow) as GameObject;
        Transform shadowTrans = obShadow.transform;
        shadowTrans.SetParent(mTransform);
        shadowTrans.localPosition = Vector3.zero;
        shadowTrans.localRotation = Quaternion.identity;
        shadowTrans.localScale = Vector3.one;

        // Only the shadow's first child gets this fixed offset, tilt and doubled scale; the shadow
        // root stays at identity.
        Transform changeShadow = shadowTrans.GetChild(0);
        changeShadow.localPosition = new Vector3(-0.01f, -0.01f, 0.1f);
        changeShadow.localRotation = Quaternion.Euler(new Vector3(5.571169f, -27.0f, -1.299988f));
        changeShadow.localScale = Vector3.one * 2;

        return true;
    }

    //显示角色
    public void Show()
    {
        if (null == mCharacterObject) { return; }
        mCharacterObject.SetActive(true);
    }

    //隐藏角色
    public void Hide()
    {
        if (null == mCharacterObject) { return; }
        // A model without an Animator on its first child is still hidden; only the stop is
        // skipped.
        if (null != mAnimator)
        {
            this.mAnimator.Stop();
        }

        mCharacterObject.SetActive(false);

    }

    //释放角色
    public void Release()
    {
        if (null != mCharacterObject)
        {
            UnityEngine.Object.Destroy(mCharacterObject);
            // Clearing the reference makes repeated Release calls do nothing, which CJRoleManage
            // relies on when it releases the same instance twice.
            mCharacterObject = null;
        }
    }
}
