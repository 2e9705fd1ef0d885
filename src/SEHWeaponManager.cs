/*
 * Loads weapon prefabs from Resources under "Prefabs/Weapon/" and instantiates them by name.
 * InitWeapon copies every configured SEHWeaponData into a list and starts a coroutine on
 * GameInterface. After 0.1 s, that coroutine loads one prefab every 0.1 s into a name-keyed cache,
 * skipping names already cached and names with no resource. CreateWeapon works only for cached
 * names and returns null otherwise, so a call made before preloading reaches a name gets nothing.
 * RecycleWeapon destroys the instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SEHWeaponManager : SingletonNoMono<SEHWeaponManager>
{
    private const string PATH = "Prefabs/Weapon/";
	
    private Dictionary<string, Object> mDicPreLoad = new Dictionary<string, Object>();
    private List<SEHWeaponData> mListWeaponData = new List<SEHWeaponData>();

	public void InitWeapon()
    {
        mListWeaponData.AddRange(ConfigDataT<SEHWeaponData>.dataMap.Values);
        PreLoad();
	}

    private void PreLoad()
    {
        GameInterface.Instance.StartCoroutine(DealyPreLoad());
    }

    private IEnumerator DealyPreLoad()
    {
        WaitForSeconds times = new WaitForSeconds(0.1F);
        yield return times;

        for (int i = 0, Max = mListWeaponData.Count; i < Max; i++)
        {
            if (!mDicPreLoad.ContainsKey(mListWeaponData[i].pName))
            {
                Object obj = Resources.Load(PATH + mListWeaponData[i].pName);
                if (obj != null) mDicPreLoad.Add(mListWeaponData[i].pName, obj);
            }
            yield return times;
        }
    }

    /// <summary>
    /// Scans every entry. If several share the name, the last one wins; if none match, it returns
    /// null.
    /// </summary>
    public SEHWeaponData GetDataByName(string name)
    {
        SEHWeaponData data = null;
        for (int i = 0, Max = mListWeaponData.Count; i < Max; i++)
        {
            if (mListWeaponData[i].pName.Equals(name))
            {
                data = mListWeaponData[i];
            }
        }
        return data;
    }

    public Transform CreateWeapon(string name)
    {
        Transform trans = null;
        Object oBullet = null;
        if (mDicPreLoad.TryGetValue(name, out oBullet))
        {
            GameObject obj = Object.Instantiate(oBullet) as GameObject;
            trans = obj.transform;
        }
        return trans;
    }

    public void RecycleWeapon(Transform trans)
    {
        Object.Destroy(trans.gameObject);
    }

}
