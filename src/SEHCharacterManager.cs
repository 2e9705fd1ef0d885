/*
 * Lazily created singleton that preloads the five playable character prefabs and builds the
 * player, with a shadow, from the pooled instance of the chosen model. Release tears all of this
 * down. AdvanceResLoad must run before CreatePlayer, because CreatePlayer reads the pooled
 * instances it fills. During long runs it shifts the player back along z and adds the removed
 * distance to pChangeDistanceOffset. It also records z when the player enters and leaves the space
 * theme.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// 角色管理
/// </summary>
public class SEHCharacterManager
{

    #region Instance

    private static SEHCharacterManager mInstance = null;

    public static SEHCharacterManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SEHCharacterManager();
            }
            return mInstance;
        }
    }
    #endregion

    public const string CHARACTE_PREFAB_PATH = "Prefabs/MSHero/";
    /// <summary>
    /// Holds one player at a time; CreatePlayer does nothing while it is set, and DestoryPlayer
    /// clears it.
    /// </summary>
    private UserCtl mPlayer;
    /// <summary>
    /// Numeric form of the model key, for example "1101" becomes 1101.
    /// </summary>
    private int mPlayerName;
    public UserCtl pPlayer
    {
        get { return mPlayer; }
    }
    public int pPlayerName
    {
        get { return mPlayerName; }
    }

    /// <summary>
    /// Cached shadow prefab, loaded once and shared by both shadow branches.
    /// </summary>
    private Object mObjShadow;
    //玩家动态物体
    private Dictionary<string, Object> m_DicPlayerObj = new Dictionary<string, Object>();
    //玩家初始物体
    private Dictionary<string, GameObject> m_DicPlayerInitObj = new Dictionary<string, GameObject>();
    //初始化游戏物体集合
    private List<GameObject> m_lstStartObj = new List<GameObject>();
    //阴影路线：0=阴影贴图阴影，1=物体阴影
    private int mShadowType = 1;
    public void CreatePlayer()
    {
        if (mPlayer == null)
        {
            // A model that was never preloaded falls back to "1101"; if the dictionaries are
            // empty, even that key is missing and the indexer throws KeyNotFoundException.
            var _playerName = RCPlayerData.Instance.pInGameModelName.ToString();
            if (!m_DicPlayerInitObj.ContainsKey(_playerName))
            {
                _playerName = "1101";
            }
            mPlayerName = int.Parse(_playerName);
            var playerObj = m_DicPlayerInitObj[_playerName];
            // When the stored instance is null, a fresh copy is instantiated from the loaded
            // prefab.
            if (playerObj == null)
            {
                var playerRes = m_DicPlayerObj[_playerName];
                playerObj = Object.Instantiate(playerRes) as GameObject;
            }
            playerObj.SetActive(true);
            playerObj.name = _playerName;
            mPlayer = playerObj.GetComponent<UserCtl>();
            playerObj.transform.position = new Vector3(0, 0.42f, 0);
            if (mShadowType == 0)
            {
                // Shadow type 0 adds a camera 6 units above the player looking down, plus a
                // separate shadow object; only the shadow object is stored in pObjShadow.
                GameObject shadowCamera = Object.Instantiate(Resources.Load("Prefabs/MSHero/ShadowCamera2")) as GameObject;
                shadowCamera.transform.parent = playerObj.transform;
                shadowCamera.transform.localPosition = new Vector3(0, 6, 0);
                shadowCamera.transform.localEulerAngles = new Vector3(90, 180, 180);

                if (mObjShadow == null)
                {
                    mObjShadow = Resources.Load("Prefabs/MSHero/ShadowObj");
                }
                shadowCamera = Object.Instantiate(mObjShadow) as GameObject;
                shadowCamera.transform.parent = playerObj.transform;
                shadowCamera.transform.localPosition = new Vector3(0, 0, 0);
                shadowCamera.transform.localEulerAngles = new Vector3(0, 180, 0);
                mPlayer.pObjShadow = shadowCamera;
            }
            else
            {
                if (mObjShadow == null)
                {
                    mObjShadow = Resources.Load("Prefabs/MSHero/SEHAIShadow");
                }
                GameObject shadowObj = Object.Instantiate(mObjShadow) as GameObject;
                Transform trans = shadowObj.transform;
                trans.SetParent(playerObj.transform);
                trans.localPosition = Vector3.zero;
                trans.localRotation = Quaternion.identity;
                trans.localScale = Vector3.one;

                SEHAIShadow ai = trans.GetComponent<SEHAIShadow>();
                ai.pTransTarget = playerObj.transform;
                // Full shadow size is 1.8 on x and z, and SEHAIShadow shrinks it from there as the
                // player rises.
                ai.SetScale(new Vector3(1.8f, 1f, 1.8f));
                mPlayer.pObjShadow = ai.gameObject;
            }
        }
    }
    /// <summary>
    /// 销毁玩家
    /// </summary>
    private void DestoryPlayer()
    {
        if (mPlayer != null)
        {
            // The player is recycled before its object is destroyed and the reference cleared, so
            // a later CreatePlayer builds a new one.
            mPlayer.NotifyRecycle();
            GameObject.Destroy(mPlayer.gameObject);
            mPlayer = null;
        }
    }

    public void Release()
    {
        SEHEffectManage.Instance.Release();
        DestoryPlayer();
        DestoryStartObj();
        // Keys are copied into a list before the loop and the dictionary is emptied afterwards, so
        // the next AdvanceResLoad makes fresh hidden copies while m_DicPlayerObj keeps the loaded
        // prefabs.
        var keys = new List<string>(m_DicPlayerInitObj.Keys);
        foreach (var key in keys)
        {
            if (m_DicPlayerInitObj[key] != null)
                GameObject.Destroy(m_DicPlayerInitObj[key]);
        }
        m_DicPlayerInitObj.Clear();
    }

    /// <summary>
    /// 提前加载资源
    /// </summary>
    public void AdvanceResLoad()
    {
        var keys = new string[] { "1101", "2101", "3101", "4101", "5101" };
        for (int i = 0; i < keys.Length; i++)
        {
            if (!m_DicPlayerObj.ContainsKey(keys[i]))
            {
                m_DicPlayerObj.Add(keys[i], Resources.Load(CHARACTE_PREFAB_PATH + keys[i]));
            }
        }
        // The second loop walks the same key array up to the count of loaded prefabs and creates
        // one hidden instance per key only if none exists yet.
        for (int i = 0; i < m_DicPlayerObj.Count; i++)
        {
            if (!m_DicPlayerInitObj.ContainsKey(keys[i]))
            {
                var obj = Object.Instantiate(m_DicPlayerObj[keys[i]]) as GameObject;
                obj.SetActive(false);
                m_DicPlayerInitObj.Add(keys[i], obj);
            }
        }
    }

    /// <summary>
    /// 预加载火球
    /// </summary>
    public void PreLoadFireBall()
    {
        var _listRolePropData = new List<SEHCharacterData>(ConfigDataT<SEHCharacterData>.dataMap.Values);
        Transform trans;
        string key;
        for (int i = 0, _length = _listRolePropData.Count; i < _length; i++)
        {
            key = _listRolePropData[i].pFireEftName;
            // Spawning and at once despawning each character's fire effect, plus the common
            // bullet, makes them exist in GameSpawnManager before the first shot.
            trans = GameSpawnManager.Instance.SpawnEffect(key, "Prefabs/GameScene/Prop/" + key, 10);
            GameSpawnManager.Instance.DespawnEffect(trans);
        }
        key = "Common_Bullet";
        trans = GameSpawnManager.Instance.SpawnEffect(key, "Prefabs/GameScene/Prop/" + key, 5);
        GameSpawnManager.Instance.DespawnEffect(trans);
    }

    /// <summary>
    /// 进入浪漫主题 (外太空)  ==  记录玩家位置
    /// </summary>
    public void SetPlayInfoInSpace()
    {
        Vector3 curPos = pPlayer.transform.position;
        // Example: entering at z 3000 stores 3000 and adds 3000 to the offset; leaving at z 3500
        // through SetPlayInfoOutSpace then adds another 500.
        pPlayer.pInSpaceDis = curPos.z;
        pPlayer.pChangeDistanceOffset += curPos.z;
    }

    /// <summary>
    /// 从浪漫主题中出来是 计算玩家距离偏移
    /// </summary>
    public void SetPlayInfoOutSpace()
    {
        Vector3 curPos = pPlayer.transform.position;
        pPlayer.pChangeDistanceOffset += curPos.z - pPlayer.pInSpaceDis;
    }

    public void DebugInfo()
    {
        Debug.Log(pPlayer.pChangeDistanceOffset);
    }

    public void ChangePlayerDis(float _subDis)
    {
        Vector3 initPos = pPlayer.transform.position;
        // Shifts only once the player has passed _subDis. Example from UserCtl: at z 8003 with
        // 8000, the offset grows by 8003 and the player moves to z 3.
        if (pPlayer.transform.position.z >= _subDis)
        {
            initPos = pPlayer.transform.position;
            pPlayer.pChangeDistanceOffset += initPos.z;
            pPlayer.transform.position = new Vector3(initPos.x, initPos.y, initPos.z - _subDis);
        }
    }

    public void Start()
    {
        CreatePlayer();
        // The camera is built inactive and enabled only after it is listed; DestoryStartObj
        // destroys it but not the begin-manager object.
        GameObject _lock = Object.Instantiate(Resources.Load("Prefabs/Camera/Main Camera/SEHCamera")) as GameObject;
        _lock.SetActive(false);
        GameObject _begin = new GameObject("SEHGameBeginManage");
        _begin.AddComponent<SEHGameBeginManage2>();
        m_lstStartObj.Add(_lock);
        _lock.SetActive(true);
    }
    /// <summary>
    /// 销毁初始化游戏物体
    /// </summary>
    private void DestoryStartObj()
    {
        for (int i = 0; i < m_lstStartObj.Count; i++)
        {
            Object.Destroy(m_lstStartObj[i]);
        }
    }
}
