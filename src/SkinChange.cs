/*
 * Builds a character's combined skinned model from equipment pieces. Awake picks the model root:
 * one child down for UI models, two for Game models. Start fills an EquipsSkin with cloth ids from
 * RCPlayerData for role pId, or with the inspector test strings when pIsTest is set, and then
 * calls RefreshEquip. RefreshEquip returns early unless IsEquipSuit reports true. It then fetches
 * an object for every EquipsSkin property, collects their SkinnedMeshRenderers and a copy of the
 * first material, hands each object to RecycleEquipObj, toggles the extra weapons by name, and
 * passes everything to SkinEquipLogic.Combine. After 0.3 s a coroutine informs the player's effect
 * component of the new skin and any active extra weapons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class SkinChange : MonoBehaviour 
{
    public enum EModelType
    {
        UI,
        Game,
    }

    private RCPlayerData pd;
    private Transform mTrans;
	private Transform mTransModel;
	/// <summary>
	/// After the first InitSkin, later calls keep the existing mEquipsSkin instead of rereading
	/// player data.
	/// </summary>
	private bool mIsInit = false;

    private List<SkinnedMeshRenderer> mListSkin = new List<SkinnedMeshRenderer>();
    private List<GameObject> mListObj = new List<GameObject>();

    private SkinEquipLogic.EquipsSkin mEquipsSkin;

	private Material mDefaultMat;

    [RewrieteInspector.Rename("角色ID")]
    public string pId;
    [RewrieteInspector.Rename("模型类型")]
    public EModelType pEModelType;

    public Transform[] pTransExtraWeapon;

    [RewrieteInspector.Rename("使用面板测试信息")]
    public bool pIsTest;
    public string pTHat;
    public string pTHead;
    public string pTBody;
    public string pTHand;
    public string pTFeet;
    [RewrieteInspector.Rename("允许刷新部件")]
    public bool pIsRefresh;

    public SkinEquipLogic.EquipsSkin pEquipsSkin
    {
        get
        {
            return mEquipsSkin;
        }
        set
        {
            mEquipsSkin = value;
        }
    }

    void Awake()
    {
        mTrans = transform;

        if (pEModelType == EModelType.Game)
        {
            mTransModel = mTrans.GetChild(0).GetChild(0);
        }
        else
        {
            mTransModel = mTrans.GetChild(0);
        }
    }
	
    void Start()
    {
        InitSkin();
        StartCoroutine(DealyNotify());
    }

    /// <summary>
    /// Acts only when a UserCtl sits on this same object. Only extra weapons active at that moment
    /// are added.
    /// </summary>
    private IEnumerator DealyNotify()
    {
        yield return new WaitForSeconds(0.3f);
        UserCtl player = mTrans.GetComponent<UserCtl>();
        if (player != null)
        {
            player.pSEHEft.NotifyGetSkin();
            for (int i = 0, Max = pTransExtraWeapon.Length; i < Max; i++)
            {
                if (pTransExtraWeapon[i].gameObject.activeSelf)
                {
                    player.pSEHEft.NotifyAddSkin(pTransExtraWeapon[i].GetComponent<Renderer>());
                }
            }
        }
    }

	public void InitSkin()
	{
		pd = RCPlayerData.Instance;
		if(!mIsInit)
		{
			mIsInit = true;
            mEquipsSkin = new SkinEquipLogic.EquipsSkin();
            // pId must parse as an integer, or int.Parse throws. Part indices 1–4 fill the hat,
            // body, hand and feet slots.
            int id = int.Parse(pId);
            mEquipsSkin.pHat_0 = pd.ClothInfomation(id, 1);
            mEquipsSkin.pBody_2 = pd.ClothInfomation(id, 2);
            mEquipsSkin.pHand_3 = pd.ClothInfomation(id, 3);
            mEquipsSkin.pFeet_4 = pd.ClothInfomation(id, 4);
		}
        CommonTest();
	}

    /// <summary>
    /// When pIsTest is set, the inspector strings overwrite the slots before every refresh.
    /// </summary>
    private void CommonTest()
    {
        if (pIsTest)
        {
            if (mEquipsSkin == null) mEquipsSkin = new SkinEquipLogic.EquipsSkin();
            mEquipsSkin.pHat_0 = pTHat;
            mEquipsSkin.pBody_2 = pTBody;
            mEquipsSkin.pHand_3 = pTHand;
            mEquipsSkin.pFeet_4 = pTFeet;
        }

        RefreshEquip();
    }

    /// <summary>
    /// Re-applies the equipment on each enable, but only when pIsRefresh is set.
    /// </summary>
    void OnEnable()
    {
        if (pIsRefresh) CommonTest(); 
    }

	//装备部件
    public void RefreshEquip()
    {
        // Passes mEquipsSkin by ref, so IsEquipSuit may replace its contents before they are read
        // below.
        if (!SingletonNoMono<SkinEquipLogic>.Instance.IsEquipSuit(ref mEquipsSkin, int.Parse(pId)))
        {
            return;
        } 
        
        mListSkin.Clear();
        mListObj.Clear();
		mDefaultMat = null;

        GameObject obj;
        // Reflects over all public properties of EquipsSkin and uses each value's string form as
        // an equipment key.
        PropertyInfo[] infos = mEquipsSkin.GetType().GetProperties();
        for (int i = 0; i < infos.Length; i++)
        {
            obj = SingletonNoMono<SkinEquipLogic>.Instance.GetEquipObj(infos[i].GetValue(mEquipsSkin, null).ToString());
            if (obj != null)
            {
                mListObj.Add(obj);
                mListSkin.AddRange(obj.GetComponentsInChildren<SkinnedMeshRenderer>());

                if (mDefaultMat == null)
                {
                    // The default material is a copy of the first renderer's material from the
                    // first object found, taken once per refresh.
                    mDefaultMat = new Material(mListSkin[0].material);
                }
            }
        }

        for (int i = 0, Max = mListObj.Count; i < Max; i++)
        {
            SingletonNoMono<SkinEquipLogic>.Instance.RecycleEquipObj(mListObj[i]);
        }

        // Turns every extra weapon off, then turns on only those whose names ActiveExtraWeapon
        // returns.
        for(int i = 0,Max = pTransExtraWeapon.Length;i<Max;i++)
        {
            pTransExtraWeapon[i].gameObject.SetActive(false);
        }
        
        List<string> names = SingletonNoMono<SkinEquipLogic>.Instance.ActiveExtraWeapon(mEquipsSkin);
        for (int i = 0, Max = names.Count; i < Max; i++)
        {
            for (int j = 0; j < pTransExtraWeapon.Length; j++)
            {
                if (pTransExtraWeapon[j].name.Equals(names[i]))
                {
                    pTransExtraWeapon[j].gameObject.SetActive(true);
                }
            }
        }

        TestTime();
    }

    private void TestTime()
    {
        SingletonNoMono<SkinEquipLogic>.Instance.Combine(mTransModel, mDefaultMat, mListSkin);
    }

    /// <summary>
    /// Stops DealyNotify, so disabling within 0.3 s of Start skips the skin notification.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
}
