/*
 * Home model view built on UIHomeModelBase. OnCreate spawns the named model prefab under the Model
 * node and gathers every material of its renderers, including inactive ones, for alpha changes.
 * Each show resets alpha to 1, turns off all Effect children and the SelfEft child, and plays the
 * Idle clip. The "Alpha" effect starts a repeating pulse that moves _Alpha between 1 and 0.5 until
 * a delayed HideEffect stops it. OnHide stops timers and despawns tracked effects, and OnRelease
 * also despawns the model and drops references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHomeModel : UIHomeModelBase
{
    private const string PATH = "Prefabs/GameScene/Prop/{0}";
    private const string SHADERPROPERTY = "_Alpha";

    private Transform mTransEffect; // 特效父节点
    private Transform mTransModel;  // 模型父节点
    private Transform mTransModelParent;
	private Transform mTransSelfEft; // 自身特效
	private Animation mAnimation; // 自身动画

	private List<Material> mMaterials = new List<Material>();
	private bool mIsAlpha = true;

    private Dictionary<string, Transform> mDicEffect = new Dictionary<string, Transform>();

    public Transform pTransModel
    {
        get { return mTransModel; }
    }

    protected override void OnCreate()
    {
        mTransModelParent = mTransObj.FindChild("Model");
        mTransEffect = mTransObj.FindChild("Effect");
        // The model is spawned through GameSpawnManager so that OnRelease can return it with
        // DespawnUI; worldPositionStays false keeps the prefab's local pose under the Model node.
        mTransModel = GameSpawnManager.Instance.SpawnUI(mModelName, string.Format(PATH, mModelName));
        mTransModel.SetParent(mTransModelParent, false);
        mTransSelfEft = mTransModel.FindChild("SelfEft");
        mAnimation = mTransModel.GetComponent<Animation>();
        // Passing true includes inactive renderers, so hidden parts fade too. renderer.materials
        // gives per-renderer instances, so changing _Alpha leaves shared material assets
        // untouched.
        foreach (Renderer render in mTransModel.GetComponentsInChildren<Renderer>(true))
        {
            mMaterials.AddRange(render.materials);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        ResetModelData();
        ResetAllEffect();
        ResetSelfEft();
        ResetSelfAni();
    }

    protected override void OnHide()
    {
        base.OnHide();

        // This ends pending delayed hides and the alpha pulse, and the next OnShow sets alpha back
        // to 1.
        StopAllCoroutines();
        CancelInvoke();

        RecycleEffect();
    }

	/// <summary>
	/// Sets _Alpha to 1 on every gathered material and makes the next pulse step fade downward.
	/// </summary>
	private void ResetModelData()
	{
		for (int i = 0, len = mMaterials.Count; i < len; i++)
		{
			mMaterials[i].SetFloat(SHADERPROPERTY, 1);
		}

		mIsAlpha = true;
    }

    private void ResetAllEffect()
    {
        if (mTransEffect != null)
        {
            for (int i = 0, len = mTransEffect.childCount; i < len; i++)
            {
                mTransEffect.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    #region 特效播放

    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="name"></param>
    public void PlayEffect(string name)
    {
        if (mTransEffect == null)
        {
            return;
        }

        // Ignored while hidden; the base class keeps the GameObject inactive then.
        if (!pIsShow)
        {
            return;
        }

        GameObject go = null;
        switch (name)
        {
            case "":
                CommondPlay(ref go, name);
                break;

            case "Alpha":
                ResetModelData();
                // Cancelling first keeps repeated Alpha calls from stacking extra pulses; the
                // pulse starts at 1 and goes down.
                CancelInvoke("AlphaChange");
                InvokeRepeating("AlphaChange", 0.1f, 0.1f);

                break;

            case "Show":
                break;

            case "Stay":
                if (!mDicEffect.ContainsKey(name))
                {
                    return;
                }

                break;
        }
    }

    private void CommondPlay(ref GameObject go, string name)
    {
        go = mTransEffect.FindChild(name).gameObject;
        if (go == null)
        {
            return;
        }
        go.SetActive(false);
        go.SetActive(true);
    }

    public void HideEffect(string name, float hideTime)
    {
        if (mTransEffect == null)
        {
            return;
        }

        if (!pIsShow)
        {
            return;
        }

        StartCoroutine(DealyHideEffect(name, hideTime));
    }

    private IEnumerator DealyHideEffect(string name, float hideTime)
    {
        yield return new WaitForSeconds(hideTime);

        GameObject go = null;
        switch (name)
        {
            case "":
                CommondHide(ref go, name);
                break;

            case "Alpha":
                ResetModelData();
                CancelInvoke("AlphaChange");
                break;

            case "Show":
            case "Stay":
                if (mDicEffect.ContainsKey(name))
                {
                    GameSpawnManager.Instance.DespawnUI(mDicEffect[name]);
                    mDicEffect.Remove(name);
                }
                break;
        }
    }

    private void CommondHide(ref GameObject go, string name)
    {
        go = mTransEffect.FindChild(name).gameObject;
        if (go == null)
        {
            return;
        }
        go.SetActive(false);
    }

    /// <summary>
    /// Reads _Alpha from the first material as the shared value, steps 0.1 in the current direction
    /// and turns at the ends. From 1 it goes 0.9, 0.8, 0.7, 0.6, then clamps at 0.5 and turns
    /// upward, and on reaching 1 it turns down again. That is about ten 0.1 s steps per cycle. It
    /// needs at least one material, because an empty list throws on the first read.
    /// </summary>
    private void AlphaChange()
    {
        float a = mMaterials[0].GetFloat(SHADERPROPERTY);
        if (mIsAlpha)
        {
            a -= 0.1f;
        }
        else
        {
            a += 0.1f;
        }

        if (a >= 1)
        {
            mIsAlpha = true;
            a = 1;
        }
        else if (a <= 0.5f)
        {
            mIsAlpha = false;
            a = 0.5f;
        }

        foreach (Material mat in mMaterials)
        {
            mat.SetFloat(SHADERPROPERTY, a);
        }
    }

    /// <summary>
    /// 回收特效
    /// </summary>
    private void RecycleEffect()
    {
        // Runs on both hide and release so tracked effects go back to the spawner, and the map is
        // left empty.
        foreach (KeyValuePair<string, Transform> effect in mDicEffect)
        {
            GameSpawnManager.Instance.DespawnUI(effect.Value);
        }

        mDicEffect.Clear();
    }

    #endregion

    #region 自身特效与动画

    private void ResetSelfEft()
    {
        DisplaySelfEft(false);
    }

    private void ResetSelfAni()
    {
        DisplaySelfAni(true);
    }

    /// <summary>
    /// 展示自身特效
    /// </summary>
    public void DisplaySelfEft(bool isShow = false)
    {
        if (mTransSelfEft != null)
        {
            mTransSelfEft.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 展示自身动画 true设置为休闲动画即Idle, false召唤动作
    /// </summary>
    public void DisplaySelfAni(bool isIdle = true)
    {
        if (mAnimation == null)
        {
            return;
        }

        // The non-idle branch needs the model's Animation to hold a clip whose name equals
        // mModelName.
        if (isIdle)
        {
            mAnimation.Play("Idle");
        }
        else
        {
            // 指定站立于点击对应动作名称
            mAnimation.Play(mModelName);
        }
    }

    #endregion

    protected override void OnRelease()
    {
        // The model goes back to the spawner first, then the tracked effects. References and the
        // material list are then cleared, so a fresh Create is needed before reuse.
        GameSpawnManager.Instance.DespawnUI(mTransModel);
        
        RecycleEffect();

		mTransObj = null;
		mTransModel = null;
		mTransEffect = null;
		mAnimation = null;
		mTransSelfEft = null;

		mMaterials.Clear();
    }
}
