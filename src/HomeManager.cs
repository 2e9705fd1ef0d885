/*
 * Builds and drives a set of home scene models, one UIHomeModel per distinct item name. Create
 * walks every RCHomeData entry and spawns a HomeItem prefab under this object for each name not
 * yet seen, plus the fixed "zzx_kc_Scenes_16". Each model is keyed by its name in mDicHome. Later
 * calls show, hide or play effects by looking names up in that map, and they ignore unknown names.
 * Release returns every spawned item and empties the map, after which Create can build the set
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景物件管理
/// </summary>
public class HomeManager : MonoBehaviour
{
    const string COMMONPATH = "Prefabs/GameScene/UI/{0}";
    const string COMMONNAME = "HomeItem";

    /// <summary>
    /// Keyed by item name, so a name appears once even when several RCHomeData entries list it.
    /// </summary>
    Dictionary<string, UIHomeModel> mDicHome = new Dictionary<string, UIHomeModel>();

    public HomeManager()
    { }

    /// <summary>
    /// 创建
    /// </summary>
    public void Create()
    {
        List<int> keys = new List<int>(ConfigDataT<RCHomeData>.dataMap.Keys);
        for (int i = 0, max = keys.Count; i < max; i++)
        {
            List<string> pListItemName = ConfigDataT<RCHomeData>.dataMap[keys[i]].pListItemName;
            foreach (var item in pListItemName)
            {
                // Dictionary.Add throws on a duplicate key, so a name shared by two entries must
                // be skipped here.
                if (!mDicHome.ContainsKey(item))
                {
                    CommonCreate(item);
                }
            }
        }

        if (!mDicHome.ContainsKey("zzx_kc_Scenes_16"))
        {
            CommonCreate("zzx_kc_Scenes_16");
        }
    }

    void CommonCreate(string item)
    {
        // The path resolves to "Prefabs/GameScene/UI/HomeItem"; every item uses this one prefab
        // and differs only through model.Create.
        Transform trans = GameSpawnManager.Instance.SpawnUI(COMMONNAME, string.Format(COMMONPATH, COMMONNAME));
        // Passing false keeps the prefab's local position, rotation and scale relative to this
        // manager rather than its world pose.
        trans.SetParent(transform, false);
        UIHomeModel model = trans.gameObject.AddComponent<UIHomeModel>();
        model.Create(item);
        mDicHome.Add(item, model);
    }

    /// <summary>
    /// 显示已购买的模型
    /// </summary>
    public void ShowPurchasedModel(bool buyShow = false)
    {
        RCPlayerData playerData = RCPlayerData.Instance;

        List<int> keys = new List<int>(ConfigDataT<RCHomeData>.dataMap.Keys);
        int indexId = -1;
        for (int i = 0, max = keys.Count; i < max; i++)
        {
            // indexId ends as the last key, in enumeration order, whose pScore the player's
            // pBufferScore reaches; this is not necessarily the highest score. With keys 1, 2 and
            // 3 scoring 0, 100 and 200 and a buffer of 150, keys 1 and 2 pass, so indexId is 2.
            bool isGot = playerData.pBufferScore >= ConfigDataT<RCHomeData>.dataMap[keys[i]].pScore;
            if (isGot)
            {
                indexId = keys[i];
            }
        }

        // When nothing is unlocked, only the base scene 16 is shown; indexId stays -1, and the
        // next check returns unless the config has a key of -1.
        if (indexId == -1)
        {
            //原场景设为可见
            ShowSpecificModel("zzx_kc_Scenes_16", false);
        }

        if (!ConfigDataT<RCHomeData>.dataMap.ContainsKey(indexId))
        {
            return;
        }

        // This only shows the chosen entry's items; models shown earlier are not hidden here.
        List<string> pListItemName = ConfigDataT<RCHomeData>.dataMap[indexId].pListItemName;
        foreach (var item in pListItemName)
        {
            ShowSpecificModel(item, buyShow);
        }
    }

    /// <summary>
    /// 显示特定模型
    /// </summary>
    public void ShowSpecificModel(string chcName, bool buyShow = false)
    {
        if (mDicHome.ContainsKey(chcName))
        {
            mDicHome[chcName].Show();
            // Only scene 17 takes the extra step: its HomeCrabBase, if one is on the model
            // transform, receives buyShow.
            if (chcName == "zzx_kc_Scenes_17")
            {
                HomeCrabBase script = mDicHome[chcName].pTransModel.GetComponent<HomeCrabBase>();
                if (script != null)
                {
                    script.SetBuyShow(buyShow);
                }
            }
        }
    }

    /// <summary>
    /// 隐藏特定模型
    /// </summary>
    public void HideSpecificModel(string chcName)
    {
        if (mDicHome.ContainsKey(chcName))
        {
            mDicHome[chcName].Hide();
        }
    }

    /// <summary>
    /// 显示当前已显示模型的特效
    /// </summary>
    public void ShowCurModelEffect(string eftName)
    {
        foreach (var item in mDicHome)
        {
            if (item.Value.pIsShow)
            {
                item.Value.PlayEffect(eftName);
            }
        }
    }

    /// <summary>
    /// 显示某模型并播放对应特效
    /// </summary>
    public void ShowModelEffect(string chcName, string eftName)
    {
        if (mDicHome.ContainsKey(chcName))
        {
            // A model that is already visible is left alone, so no effect is played on it.
            if (!mDicHome[chcName].pIsShow)
            {
                mDicHome[chcName].Show();
                mDicHome[chcName].PlayEffect(eftName);
            }
        }
    }

    /// <summary>
    /// 关闭某模型的某特效
    /// </summary>
    public void HideModelEffect(string chcName, string eftName, float dealyHideEftTime = 0)
    {
        if (mDicHome.ContainsKey(chcName))
        {
            mDicHome[chcName].HideEffect(eftName, dealyHideEftTime);
        }
    }

    /// <summary>
    /// 显示某模型自身动态特效
    /// 选择到该模型
    /// </summary>
    public void ShowModelSelfEft(string chcName)
    {
        if (mDicHome.ContainsKey(chcName))
        {
            mDicHome[chcName].Show();
            mDicHome[chcName].DisplaySelfEft();
            SEHAudioManager.Instance.PlayAudio("home_up");
        }
    }

    /// <summary>
    /// 显示某模型自身动画
    /// 产出特效
    /// </summary>
    public void ShowModelSelfAni(string chcName)
    {
        if (mDicHome.ContainsKey(chcName))
        {
            mDicHome[chcName].Show();
            mDicHome[chcName].DisplaySelfAni();
        }
    }

    /// <summary>
    /// 隐藏所有已显示的模型
    /// </summary>
    public void HideAllModel()
    {
        foreach (var item in mDicHome)
        {
            item.Value.Hide();
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        foreach (var item in mDicHome)
        {
            //预防Destory报错
            item.Value.Release();
            GameSpawnManager.Instance.DespawnUI(item.Value.transform);
        }
        // Clearing after the loop avoids modifying the dictionary while it is being enumerated.
        mDicHome.Clear();
    }
}
