/*
 * Controls the player plane. Init places it, wires its AniBase and colliders, and records the
 * wingman slot transforms. AddWingman and DestroyWingman track which slots are taken, and
 * RecycleWingmans despawns the wingmen still active. Slot use lives in dicWingman (0 free, 1
 * taken), keyed by each slot transform's name, while ListTfWingman holds the spawned wingman
 * transforms. Update drives AniBase every frame, and SetTargetPos and Damage forward to it.
 * Instance is assigned only through its setter, so PlaneSectionManager sees no player until a
 * caller sets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanePlayer : ItemBase
{
    /// <summary>
    /// 副飞机节点
    /// </summary>
    private const string WingmanNode = @"Wingman/";
    /// <summary>
    /// 副飞机左边节点
    /// </summary>
    private const string LeftWingman = @"LeftWingman";
    /// <summary>
    /// 副飞机右边节点
    /// </summary>
    private const string RightWingman = @"RightWingman";
    /// <summary>
    /// 副飞机第三节点
    /// </summary>
    private const string TristateWingman = @"TristateWingman";
    /// <summary>
    /// 副飞机节点容器
    /// </summary>
    private List<Transform> ListWingman;
    /// <summary>
    /// 副飞机节点容器键值 
    /// 值是是否在使用， 当为1时正在使用
    /// </summary>
    private Dictionary<string, int> dicWingman;
    /// <summary>
    /// 副飞机节点容器位置
    /// </summary>
    private Dictionary<string, Vector3> dicWingmanPos;


    private List<Transform> ListTfWingman;
    private List<Transform> preRemoveListTfWingman;

    private static PlanePlayer mInstance = null;

    public static PlanePlayer Instance
    {
        get { return mInstance; }
        set { mInstance = value; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        //初始化坐标
        transform.position = new Vector3(0f, 12f, 0f);
        // Update, SetTargetPos and Damage all use aniBase, so Init must run before them.
        aniBase = GetComponent<AniBase>();
        aniBase.Init();

        List<Transform> list = new List<Transform>();
        AddTransform(ref list, ColliderNode);
        InitBaseCollider(list, type);
        ListWingman = new List<Transform>();
        AddTransform(ref ListWingman, WingmanNode + LeftWingman);
        AddTransform(ref ListWingman, WingmanNode + RightWingman);
        AddTransform(ref ListWingman, WingmanNode + TristateWingman);
        dicWingman = new Dictionary<string, int>();
        dicWingmanPos = new Dictionary<string, Vector3>();
        ListTfWingman = new List<Transform>();
        preRemoveListTfWingman = new List<Transform>();
        foreach (Transform item in ListWingman)
        {
            // Keys are the slot transforms' names, which AddWingman compares with the slot
            // constants; Dictionary.Add throws if two slots share a name.
            dicWingman.Add(item.name, 0);
            dicWingmanPos.Add(item.name, item.localPosition);
        }
    }

    /// <summary>
    /// 加载副飞机
    /// </summary>
    public void AddWingman()
    {
        // Fills at most one free slot per call. Left and Right spawn a wingman prop at the
        // player's position and send it toward the slot's stored local position; Tristate is only
        // marked taken, and nothing is spawned. The break right after each write also stops the
        // enumeration once the dictionary has changed. With all slots taken, the call does
        // nothing.
        foreach (KeyValuePair<string, int> item in dicWingman)
        {
            if (item.Key.Equals(LeftWingman) && item.Value == 0)
            {
                Transform wm = PlaneSectionManager.Instance.AddProp(@"40050", @"Prefabs/GameScene/Prop/ERWindman01", transform.position);
                AniBase wmAB = wm.GetComponent<AniBase>();
                wmAB.SetTargetPos(dicWingmanPos[item.Key]);
                wmAB.SetNameID(LeftWingman);
                dicWingman[item.Key] = 1;
                ListTfWingman.Add(wm);
                break;
            }
            if (item.Key.Equals(RightWingman) && item.Value == 0)
            {
                Transform wm = PlaneSectionManager.Instance.AddProp(@"40050", @"Prefabs/GameScene/Prop/ERWindman01", transform.position);
                AniBase wmAB = wm.GetComponent<AniBase>();
                wmAB.SetTargetPos(dicWingmanPos[item.Key]);
                wmAB.SetNameID(RightWingman);
                dicWingman[item.Key] = 1;
                ListTfWingman.Add(wm);
                break;
            }
            if (item.Key.Equals(TristateWingman) && item.Value == 0)
            {
                dicWingman[item.Key] = 1;
                break;
            }
        }
    }

    /// <summary>
    /// 销毁副飞机
    /// </summary>
    public void DestroyWingman(string id)
    {
        // The indexer adds a new key if id is not a slot name. The list is copied first because
        // removing from ListTfWingman inside its own foreach would throw; only inactive wingmen
        // are dropped.
        dicWingman[id] = 0;
        foreach (Transform item in ListTfWingman)
        {
            preRemoveListTfWingman.Add(item);
        }
        foreach (Transform item in preRemoveListTfWingman)
        {
            if (!item.gameObject.activeSelf)
            {
                ListTfWingman.Remove(item);
            }
        }
        preRemoveListTfWingman.Clear();
    }

    /// <summary>
    /// 回收副飞机
    /// </summary>
    public void RecycleWingmans()
    {
        // Despawns only active wingmen, then empties the list; the dicWingman flags are not
        // changed here.
        foreach (Transform item in ListTfWingman)
        {
            if (item.gameObject.activeSelf)
            {
                GameSpawnManager.Instance.DespawnProp(item);
            }
        }
        ListTfWingman.Clear();
    }

    /// <summary>
    /// 技能
    /// </summary>
    /// <returns></returns>
    public int GetSkill()
    {
        // Always 0; PlaneSectionManager passes this as the role state each frame.
        return 0;
    }

    private void Update()
    {
        aniBase.UpdateBehaviour();
    }

    public void SetTargetPos(Vector3 pos)
    {
        aniBase.SetTargetPos(pos);
    }

    public void Damage(float damage)
    {
        aniBase.Damage(damage);
    }
}
