/*
 * Drives the main-scene screen. OnShow turns off every child of the Effect node. Reset puts the
 * scene camera parent back to the MainSceneDef pose, and it builds a role manager and a pet
 * manager on new GameObjects when they are missing. OnHide tears both managers down and nulls
 * them, so Reset must run again before the next use. PlayEffect switches on one named child of
 * Effect. For EUI_00_06 it also starts Dealy, a timed sequence that waits on the pet manager's
 * start effect, hides the models, releases the scene camera, starts the character manager and game
 * music, then fades the effect out through HideEffect.
 */
using System.Collections;
using UnityEngine;

public class RCMainScene : UIBoxBase
{
    private readonly int VERSIONTYPE = SingletonNoMono<SystemCaller>.Instance.VersionType_Function();

    private GameObject mRolePoint;

    private CJRoleManage mRoleManager;
    public CJRoleManage pRoleManager
    {
        get { return mRoleManager; }
    }

    private Transform mEffectTrans;

    private GameObject mObjMainSky;

    private CJPetManager mPetManager;
    public CJPetManager pPetManager
    {
        get { return mPetManager; }
    }

    private RCPlayerData pd = RCPlayerData.Instance;

    protected override void OnCreate()
    {
        UIImage bg = GetElement<UIImage>("BG");
        bg.Hide();

        mEffectTrans = transform.FindChild("Effect");
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Stops any Dealy or DealyHideEffect left from an earlier show, so it can't hide effects
        // or restart the game hand-off after this screen reappears.
        StopAllCoroutines();

        // Every Effect child starts inactive on each show; PlayEffect later turns on single
        // children by name.
        if (mEffectTrans != null)
        {
            for (int i = 0, len = mEffectTrans.childCount; i < len; i++)
            {
                mEffectTrans.GetChild(i).gameObject.SetActive(false);
            }
        }

        MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame = false;
        SingletonNoMono<RCUILogic>.Instance.ActiveMainCityLight(true);
    }

    public void Reset()
    {
        // The camera parent's pose and the field of view are taken from MainSceneDef, which undoes
        // any camera moves made while the scene was in use.
        GameObject go = UISceneCameraManager.Instance.pCameraParent.gameObject;
        go.transform.localPosition = SingletonNoMono<MainSceneDef>.Instance.pCameraParentPosition;
        go.transform.localEulerAngles = SingletonNoMono<MainSceneDef>.Instance.pCameraParentRotation;
        go.transform.localScale = Vector3.one;

        UISceneCameraManager.Instance.pCamera.fieldOfView = SingletonNoMono<MainSceneDef>.Instance.pCameraMainView;

        // Managers are built only when missing, so repeated Reset calls keep the existing ones;
        // OnHide nulls them, and the next Reset rebuilds them.
        if (mRoleManager == null)
        {
            GameObject cjrm = new GameObject("CJRoleManager");
            // The new GameObject has no parent, so these local values are also its world pose.
            cjrm.transform.localPosition = new Vector3(-0.01f, 0.38f, 0.7f);
            cjrm.transform.localEulerAngles = new Vector3(-1.0f, -128f, -1f);
            cjrm.transform.localScale = Vector3.one;
            mRoleManager = cjrm.AddComponent<CJRoleManage>();
            mRoleManager.Init();
            mRoleManager.HideAllModel();
            cjrm.transform.localScale = Vector3.one;
        }

        if (mPetManager == null)
        {
            GameObject cjpm = new GameObject("CJPetManager");
            cjpm.transform.localPosition = new Vector3(-1.55f, 0.43f, 2.7f);
            cjpm.transform.localEulerAngles = new Vector3(-14.5f, 67.99995f, -2.92001f);
            // The pet manager root is scaled by 1.4 on every axis; the role manager root stays at
            // 1.
            cjpm.transform.localScale = Vector3.one * 1.4f;
            mPetManager = cjpm.AddComponent<CJPetManager>();
            mPetManager.Init();
            mPetManager.HideAllModel();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        // Each manager is cleaned up through its own method before its GameObject is destroyed,
        // and the field is nulled so Reset creates a fresh one.
        mRoleManager.Destroy();
        Destroy(mRoleManager.gameObject);
        mRoleManager = null;

        mPetManager.Release();
        Destroy(mPetManager.gameObject);
        mPetManager = null;

        // Stopping coroutines here keeps a pending Dealy from reaching mRoleManager after it has
        // been nulled above.
        StopAllCoroutines();

        if (mObjMainSky != null)
        {
            Destroy(mObjMainSky);
        }
    }

    /// <summary>
    /// Only three effect names are recognised and any other name does nothing; the child is looked
    /// up under Effect by that same name.
    /// </summary>
    public void PlayEffect(string name)
    {
        if (mEffectTrans == null)
        {
            return;
        }

        GameObject go = null;

        switch (name)
        {
            case "EUI_00_06":
                go = mEffectTrans.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(true);
                }
                // "EUI_00_06" is switched on first, and the coroutine later starts its hide after
                // the hand-off to the game.
                StartCoroutine(Dealy());
                break;
            case "EUI_whiteStart":
            case "EUI_whiteEnd":
                go = mEffectTrans.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Timing: if a pet manager exists, wait one end-of-frame, and a further 1.3 s if
    /// ActiveStartEft returns true; hide the pet models; wait 0.5 s; hide the role models, release
    /// the camera and start the character manager and music; wait 0.2 s; then schedule the
    /// EUI_00_06 hide 0.5 s later. With a start effect, that is about 1.3 + 0.5 + 0.2 + 0.5 = 2.5 s
    /// plus a frame from PlayEffect to the effect turning off.
    /// </summary>
    private IEnumerator Dealy()
    {
        if (SingletonNoMono<RCUILogic>.Instance.GetPetManager() != null)
        {
            yield return new WaitForEndOfFrame();
            if (SingletonNoMono<RCUILogic>.Instance.GetPetManager().ActiveStartEft())
            {
                yield return new WaitForSeconds(1.3f);
            }
        }

        // The pet manager is fetched and checked again after the waits instead of being reused,
        // since RCUILogic may return null by then.
        if (SingletonNoMono<RCUILogic>.Instance.GetPetManager() != null)
        {
            SingletonNoMono<RCUILogic>.Instance.GetPetManager().HideAllModel();
        }

        yield return new WaitForSeconds(0.5f);
        mRoleManager.HideAllModel();
        UISceneCameraManager.Instance.Release();
        SEHCharacterManager.Instance.Start();

        SingletonNoMono<RCUILogic>.Instance.RecordAndPlayGameMusic("Background1");

        yield return new WaitForSeconds(0.2f);

        HideEffect("EUI_00_06", 0.5f);
    }

    /// <summary>
    /// Does nothing when there is no Effect node. Otherwise the hide lands hideTime seconds later,
    /// unless OnShow or OnHide stops coroutines first.
    /// </summary>
    public void HideEffect(string name, float hideTime)
    {
        if (mEffectTrans == null)
        {
            return;
        }

        StartCoroutine(DealyHideEffect(name, hideTime));
    }

    private IEnumerator DealyHideEffect(string name, float hideTime)
    {
        yield return new WaitForSeconds(hideTime);

        GameObject go = null;

        // After the wait, only the three names that PlayEffect can enable are hidden; others are
        // ignored.
        switch (name)
        {
            case "EUI_00_06":
            case "EUI_whiteStart":
            case "EUI_whiteEnd":
                go = mEffectTrans.FindChild(name).gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                break;
        }
    }
}
