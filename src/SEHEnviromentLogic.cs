/*
 * Shows optional ambient effects that follow the player. Init preloads one hidden instance for
 * each effect state, under this object's transform, one per second. SetEnviroment maps an integer
 * to a state and SetStatueType switches which effect is shown. FixedUpdate moves the holder along
 * with the player's z only while a real effect state is active and a player was given through
 * InitPlayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SEHEnviromentLogic : MonoSingleton<SEHEnviromentLogic>
{
    private string PATH = "Prefabs/Effects_WuLinHd/";

    private Dictionary<string, GameObject> mDicEffects = new Dictionary<string, GameObject>();

    private Transform mTrans;

    private SEHEnviromentLogic.EStatueType mEStatueType;

    private UserCtl mPlayer;

    public override void Init()
    {
        base.Init();
        this.mTrans = base.transform;
        base.StartCoroutine(this.DealyPreLoad());
    }

    private IEnumerator DealyPreLoad()
    {
        WaitForSeconds wfs = new WaitForSeconds(1f);
        foreach (SEHEnviromentLogic.EStatueType item in Enum.GetValues(typeof(SEHEnviromentLogic.EStatueType)))
        {
            // None and Lock have no prefab, so in practice only Sakura is loaded.
            if (item != SEHEnviromentLogic.EStatueType.None)
            {
                if (item != SEHEnviromentLogic.EStatueType.Lock)
                {
                    // The prefab path is the folder plus the enum name, and the same name is the
                    // dictionary key that DisplaySpecificChild looks up.
                    UnityEngine.Object _res = Resources.Load(this.PATH + item.ToString());
                    if (_res != null)
                    {
                        if (!this.mDicEffects.ContainsKey(item.ToString()))
                        {
                            GameObject go = (UnityEngine.Object.Instantiate(_res) as GameObject);
                            go.transform.SetParent(this.mTrans);
                            go.transform.localPosition = Vector3.zero;
                            go.transform.localRotation = Quaternion.identity;
                            go.transform.localScale = Vector3.one;
                            go.SetActive(false);
                            this.mDicEffects.Add(item.ToString(), go);
                        }
                    }
                    // The one-second wait runs after every attempt, whether or not anything
                    // loaded.
                    yield return wfs;
                }
            }
        }
        yield break;
    }

    private void FixedUpdate()
    {
        if (this.mEStatueType == SEHEnviromentLogic.EStatueType.Lock || this.mEStatueType == SEHEnviromentLogic.EStatueType.None || this.mPlayer == null)
        {
            return;
        }
        this.mTrans.position = new Vector3(0f, 0f, this.mPlayer.transform.position.z);
    }

    public void InitPlayer(UserCtl player)
    {
        this.mPlayer = player;
    }

    public void SetEnviroment(int type = 0)
    {
        foreach (SEHEnviromentLogic.EStatueType item in Enum.GetValues(typeof(SEHEnviromentLogic.EStatueType)))
        {
            // The integer is the enum's value: -1 is Lock, 0 is None, 1 is Sakura; any other value
            // changes nothing.
            if (type == (int)item)
            {
                this.SetStatueType(item);
                break;
            }
        }
    }

    private void SetStatueType(SEHEnviromentLogic.EStatueType type)
    {
        // The field starts at None, its default, so an early SetEnviroment(0) is a no-op.
        if (this.mEStatueType == type)
        {
            return;
        }
        this.mEStatueType = type;
        switch (type)
        {
            // Lock resets the holder, hides everything and drops the player reference, so
            // FixedUpdate stops following until InitPlayer is called again.
            case SEHEnviromentLogic.EStatueType.Lock:
                this.mTrans.position = Vector3.zero;
                this.mTrans.rotation = Quaternion.identity;
                this.mTrans.localScale = Vector3.one;
                this.HideAllEffects();
                this.mPlayer = null;
                break;
            case SEHEnviromentLogic.EStatueType.None:
                this.HideAllEffects();
                break;
            case SEHEnviromentLogic.EStatueType.Sakura:
                this.DisplaySpecificChild(type.ToString());
                break;
        }
    }

    private void HideAllEffects()
    {
        foreach (KeyValuePair<string, GameObject> kv in this.mDicEffects)
        {
            kv.Value.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates only the entry whose key equals the state name and hides all others.
    /// </summary>
    private void DisplaySpecificChild(string name)
    {
        foreach (KeyValuePair<string, GameObject> kv in this.mDicEffects)
        {
            if (kv.Key.Equals(name))
            {
                kv.Value.gameObject.SetActive(true);
            }
            else
            {
                kv.Value.gameObject.SetActive(false);
            }
        }
    }

    private enum EStatueType
    {
        Lock = -1,
        None,
        Sakura
    }
}
