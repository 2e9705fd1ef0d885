/*
 * Builds a fixed set of character models, one for each name in modelPrefabsName, parents them
 * under this object, and keeps them hidden except the one chosen by m_iModelID. Init must run
 * first, because it creates the lists and the dictionary that every other method reads. The
 * selection changes by index (ChangeRoleId, MoveLeft, MoveRight) or by name (ActiveModel(string),
 * GetCurID(string)). That index then picks the model for animation, effect and skin calls.
 * OnDestroy releases the models and effects.
 */
using System.Collections.Generic;
using UnityEngine;


public class CJRoleManage : MonoBehaviour
{
    /// <summary>
    /// Parallel with mModelScale: entry i of each array describes the same model, so both must have
    /// the same length or Init throws on the scale lookup. Here "2101" gets 1.6 and the rest get
    /// 1.4.
    /// </summary>
    string[] modelPrefabsName = new string[] { "1101", "2101", "3101", "4101", "5101" };
    private float[] mModelScale = new float[] { 1.4f, 1.6f, 1.4f, 1.4f, 1.4f };
    private List<UICharacter> m_lstModel;
    public List<UICharacter> pModelList { get { return m_lstModel; } }
    /// <summary>
    /// Holds the same UICharacter instances as m_lstModel, keyed by name, so a duplicate name would
    /// make Init throw on Add.
    /// </summary>
    private Dictionary<string, UICharacter> m_dicModel;
    /// <summary>
    /// Only gets an entry for a model whose prefab loaded.
    /// </summary>
    private List<Animator> m_lstModelAnim;
    private List<UICharacterEft> mListCharacterEft;
    /// <summary>
    /// Index into both modelPrefabsName and m_lstModel; it starts at 0, the first model.
    /// </summary>
    private int m_iModelID;

    public void Init()
    {
        m_lstModel = new List<UICharacter>();
        m_dicModel = new Dictionary<string, UICharacter>();
        m_lstModelAnim = new List<Animator>();
        mListCharacterEft = new List<UICharacterEft>();
        for (int i = 0; i < modelPrefabsName.Length; i++)
        {
            UICharacter model = new UICharacter();
            // A model whose prefab failed to load is still added below, so list indices stay
            // aligned with modelPrefabsName; that model's Show and Hide do nothing.
            if (model.Init(modelPrefabsName[i], transform, mModelScale[i]))
            {
                m_lstModelAnim.Add(model.pAnimator);
            }
            model.Hide();
            m_lstModel.Add(model);
            m_dicModel.Add(modelPrefabsName[i].ToString(), model);
        }
        // Layer 5 is Unity's built-in UI layer; only this root object is changed, not the model
        // children.
        gameObject.layer = 5;
    }

    //得到当前角色Transform
    public Transform GetCurModelTrans()
    {
        return m_lstModel[m_iModelID].pTransform;
    }

    //获取角色ID
    public string GetCurrentId()
    {
        if (m_iModelID >= 0 && m_iModelID < modelPrefabsName.Length)
        {
            return modelPrefabsName[m_iModelID];
        }
        // An out-of-range index falls back to the first name.
        return "1101";
    }
    public int GetCurID(string characterId)
    {
        for (int i = 0; i < modelPrefabsName.Length; i++)
        {
            if (characterId == modelPrefabsName[i])
            {
                m_iModelID = i;
                return i;
            }
        }
        // An unknown id returns 0 without changing the current index.
        return 0;
    }

    public int GetCurID()
    {
        return m_iModelID;
    }

    //切换角色
    public void ChangeRoleId(int roleid)
    {
        // There is no range check, so roleid must be a valid index into m_lstModel or ActiveModel
        // throws.
        m_iModelID = roleid;
        ActiveModel(m_iModelID);
    }

    //切换到左边角色
    public string MoveLeft()
    {
        m_iModelID--;
        // Wraps around: from 0 the index becomes -1 and then Count - 1, which is 4 for five
        // models, so "5101" is returned.
        if (m_iModelID < 0)
        {
            m_iModelID = m_lstModel.Count - 1;
        }
        ActiveModel(m_iModelID);
        return modelPrefabsName[m_iModelID];
    }

    //切换到右边角色
    public string MoveRight()
    {
        m_iModelID++;
        // Wraps the other way: from 4 the index becomes 5, exceeds Count - 1, resets to 0 and
        // returns "1101".
        if (m_iModelID > m_lstModel.Count - 1)
        {
            m_iModelID = 0;
        }
        ActiveModel(m_iModelID);
        return modelPrefabsName[m_iModelID];
    }

    //显示一个角色
    public void ActiveModel(int _modelID)
    {
        // Hiding every model first leaves only the chosen one active.
        foreach (var item in m_lstModel)
        {
            item.Hide();
        }
        m_lstModel[_modelID].Show();
    }

    //显示当前角色
    public void ShowCurModel()
    {
        foreach (var item in m_lstModel)
        {
            item.Hide();
        }
        m_lstModel[m_iModelID].Show();
    }

    //显示全部角色
    public void ShowAllModel()
    {
        foreach (var item in m_lstModel)
        {
            item.Show();
        }
    }

    //隐藏全部角色
    public void HideAllModel()
    {
        foreach (var item in m_lstModel)
        {
            item.Hide();
        }
    }

    //通过Key显示角色
    public void ActiveModel(string _key)
    {
        foreach (var item in m_lstModel)
        {
            item.Hide();
        }
        // If _key is not found, the index stays unchanged and the dictionary lookup below throws
        // KeyNotFoundException.
        for (int i = 0; i < modelPrefabsName.Length; i++)
        {
            if (modelPrefabsName[i] == _key)
            {
                m_iModelID = i;
                break;
            }
        }
        // Resets any rotation the model picked up, which the int overload does not do.
        m_dicModel[_key].localRotation = UnityEngine.Quaternion.identity;
        m_dicModel[_key].Show();
    }

    //获取角色
    public string GetCurModelName()
    {
        return modelPrefabsName[m_iModelID];
    }

    //播放胜利动画
    public void PlayVictoryAni()
    {
        // A zero fixed-time transition switches to the "Victory" state at once instead of
        // blending.
        m_lstModelAnim[m_iModelID].CrossFadeInFixedTime("Victory", 0);
    }

    public void Destroy()
    {
        OnDestroy();
    }

    void OnDestroy()
    {
        // The list and the dictionary hold the same instances, so each model gets Release twice.
        // The second call finds its object already null and does nothing.
        foreach (var kvp in m_lstModel)
        {
            kvp.Release();
        }
        m_lstModel.Clear();

        foreach (var kvp2 in m_dicModel)
        {
            kvp2.Value.Release();
        }
        m_dicModel.Clear();
        m_lstModelAnim.Clear();

        foreach (var item in mListCharacterEft)
        {
            item.Release();
        }
        mListCharacterEft.Clear();
    }

    /// <summary>
    /// Creates an "Effect" child with an identity transform under the given model and registers its
    /// UICharacterEft; effect calls index that list by m_iModelID.
    /// </summary>
    void InitEffect(Transform model)
    {
        GameObject gameObj = new GameObject("Effect");
        gameObj.transform.SetParent(model);
        gameObj.transform.localPosition = Vector3.zero;
        gameObj.transform.localRotation = Quaternion.identity;
        gameObj.transform.localScale = Vector3.one;
        UICharacterEft charEft = gameObj.AddComponent<UICharacterEft>();
        charEft.Create();
        mListCharacterEft.Add(charEft);
    }
    #region 播放特效
    public void PlayEffect(string effectName, float hideTime)
    {
        // Nothing plays while no effects have been created.
        if (mListCharacterEft.Count < 1)
        {
            return;
        }
        mListCharacterEft[m_iModelID].PlayEffect(effectName, hideTime);
    }
    public void ReleseCurRoleEffect()
    {
        if (m_iModelID < 0 || m_iModelID >= mListCharacterEft.Count)
        {
            return;
        }
        mListCharacterEft[m_iModelID].Release();
    }
    #endregion

    #region 皮肤

    //得到皮肤
    public SkinEquipLogic.EquipsSkin GetCurSkin()
    {
        // Looks for SkinChange on the current model's root transform and returns null if that
        // model has none.
        SkinChange skinChange = m_lstModel[m_iModelID].pTransform.GetComponent<SkinChange>();
        if (skinChange != null)
        {
            SkinEquipLogic.EquipsSkin equipSkin = skinChange.pEquipsSkin;
            return equipSkin;
        }
        return null;
    }

    //刷新
    public void RefreshSkin()
    {
        SkinChange skinChange = m_lstModel[m_iModelID].pTransform.GetComponent<SkinChange>();
        if (skinChange != null)
        {
            skinChange.InitSkin();
        }
    }

    //刷新皮肤
    public void RefreshSkin(SkinEquipLogic.EquipsSkin skin)
    {
        SkinChange skinChange = m_lstModel[m_iModelID].pTransform.GetComponent<SkinChange>();
        if (skinChange != null)
        {
            skinChange.pEquipsSkin = skin;
            skinChange.RefreshEquip();
        }
    }

    public void ReflashCloth(string head, string body, string hand, string feet)
    {
        // Edits the skin object of the current model in place, then passes it back through
        // RefreshSkin so the equipment is rebuilt.
        SkinEquipLogic.EquipsSkin skin = GetCurSkin();
        skin.pHat_0 = head;
        skin.pBody_2 = body;
        skin.pHand_3 = hand;
        skin.pFeet_4 = feet;
        RefreshSkin(skin);
    }
    #endregion
}
