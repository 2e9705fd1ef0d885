/*
 * Manages pooled visual effects loaded from one resource folder through GameSpawnManager.
 * AdvanceResLoad reads every public static member of EffectNameDef by reflection and spawns and
 * despawns each named effect once, 0.1 s apart, to warm the pool. CreateEffect spawns and shows an
 * effect and remembers it, and Release returns every remembered effect that is still out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class SEHEffectManage
{
    private static object mLock = new object();

    private static SEHEffectManage mInstance = null;

    private string PATH = "Prefabs/Effects_WuLinHd/";

    private List<Transform> mListTrans = new List<Transform>();

    /// <summary>
    /// Lazily creates the single instance under a lock, so concurrent first calls share one object.
    /// </summary>
    public static SEHEffectManage Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new SEHEffectManage();
                }
            }
            return mInstance;
        }
    }

    public void AdvanceResLoad()
    {
        // The coroutine runs on GameInterface because this class is not a MonoBehaviour.
        GameInterface.Instance.StartCoroutine(this.DealyReload());
    }

    private IEnumerator DealyReload()
    {
        WaitForSeconds second = new WaitForSeconds(0.1f);
        yield return second;
        List<string> eftNames = new List<string>();
        Type defType = typeof(EffectNameDef);
        MemberInfo[] infos = defType.GetMembers(BindingFlags.Static | BindingFlags.Public);
        {
            int i = 0;
            int Max = infos.Length;
            while (i < Max)
            {
                // Each member is read as a static field and its value used as the effect name.
                eftNames.Add(defType.GetField(infos[i].Name).GetValue(null).ToString());
                i++;
            }
        }
        {
            int i = 0;
            while (i < eftNames.Count)
            {
                Transform go = this.SpawnEffet(eftNames[i]);
                if (go != null)
                {
                    // Despawned right away; the spawn only fills the pool ahead of real use.
                    this.DespawnEffet(go);
                }
                yield return second;
                i++;
            }
        }
        yield break;
    }

    public GameObject CreateEffect(string name)
    {
        GameObject eft = null;
        Transform instance = this.SpawnEffet(name);
        if (instance != null)
        {
            // A pooled Transform can come back more than once, so it is added only once.
            if (!this.mListTrans.Contains(instance))
            {
                this.mListTrans.Add(instance);
            }
            eft = instance.gameObject;
            eft.SetActive(true);
        }
        return eft;
    }

    private Transform SpawnEffet(string name)
    {
        return GameSpawnManager.Instance.SpawnEffect(name, this.PATH + name, 1);
    }

    public void DespawnEffet(Transform trans)
    {
        GameSpawnManager.Instance.DespawnEffect(trans);
    }

    private void ClearEffectGame()
    {
        int i = 0;
        int length = this.mListTrans.Count;
        while (i < length)
        {
            // Skips effects that were already returned elsewhere, for example by a timed hide,
            // before despawning the rest.
            if (!GameSpawnManager.Instance.IsDespawnEffect(this.mListTrans[i]))
            {
                this.DespawnEffet(this.mListTrans[i]);
            }
            i++;
        }
        this.mListTrans.Clear();
    }

    public void Release()
    {
        this.ClearEffectGame();
    }
}
