/*
 * Holds per-session game state in a singleton created on first access: score, distance, action
 * counters, selected tool, pet, cloth and role ids, and UI flags, all stored as plain fields and
 * auto-properties. It also wraps ad decisions made through SystemCaller. ShowAd picks a board
 * switch from the ad number and either shows or hides that numbered notification.
 * ShowAdvertisemenPanel counts returns to the main screen and shows ad "7" once the count reaches
 * 10. Release drops the instance, so the next Instance access builds a fresh one with every field
 * back at its initializer.
 */
using UnityEngine;

public class SEHGameData
{
    /// <summary>
    /// Read once, when this object is constructed.
    /// </summary>
    private RCPlayerData pd = RCPlayerData.Instance;

	public int Toolid = 1;
    public int NextToolid = 1;
	public bool StopTimer = false;
	public bool isReborn = false;
	public bool AddSkillTime = false;
	public bool isClickShop = false;

	private static SEHGameData mInstance = null;
    /// <summary>
    /// Lazily created. After Release, the next access creates a new object rather than reusing the
    /// old values.
    /// </summary>
    public static SEHGameData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SEHGameData();
            }
            return mInstance;
        }
    }

    public float pScore { get; set; }
    public int pCoin { get; set; }
    public int pSurpassNPCCount { get; set; }
    public float pDistance { get; set; }
    public int pColSideCount { get; set; }
    public int pFlySkyCount { get; set; }
    public int pSlideCount { get; set; }
    public int pAccelerateCount { get; set; }
    public int pRideElephantCount { get; set; }
    public int pRideCannonDis { get; set; }

	public int RoleHp = 0;
	public int RoleMaxHp = 0;
	public int shopid = 0;
	public int bestScore = 0;
	public bool canSkill = true;

	//Boss 战
	public bool BossShow = false;
	public bool BossDie = true;



	public int OnClickHeadNum = 0;

	public int pPetId = 1;
	public int NextPetId = 1;

	public int pClothid = 0;
	public int Roleid = 1101;

	public bool ShowCollect = false;

	public bool pIspetPanel = false;
	public bool pIsShowPetPanel = false;
	public bool pIsChangePanel = false;

	public bool IsClickMainPanelBtn = false;    //判断主界面的是否被点击，控制返回主界面时，弹出返回广告界面的时间


    //详情购买时判断
	public bool IsNotCost;
	public bool GetEgg;	//使用宠物扫荡时判断

	public bool CanReductEgg;  //使用特殊工具时关岛扣除彩蛋栏的值

    /// <summary>
    /// Chooses the switch by range: 1–9 use BoardA, 10 uses BoardD, and every other value,
    /// including 0 and negatives, uses BoardB. When the switch returns 1 the notification is
    /// displayed and true is returned; otherwise it is hidden and false is returned. Example: Num
    /// 10 with BoardD_Function() == 1 displays "10" and returns true.
    /// </summary>
    public bool ShowAd(int Num)
    {
		bool IsFunS;
		if (Num <= 9 && Num >= 1)
		{
            if (SingletonNoMono<SystemCaller>.Instance.BoardA_Function() == 1)
			{
				IsFunS = true;
				SingletonNoMono<SystemCaller>.Instance.DisplayADNotify(Num+"");
			}
			else
			{
				IsFunS = false;
				SingletonNoMono<SystemCaller>.Instance.HideADNotify(Num+"");
			}
		}
		else if (Num == 10)
		{
            if (SingletonNoMono<SystemCaller>.Instance.BoardD_Function() == 1)
			{
				IsFunS = true;
				SingletonNoMono<SystemCaller>.Instance.DisplayADNotify(Num+"");
			}
			else
			{
				IsFunS = false;
				SingletonNoMono<SystemCaller>.Instance.HideADNotify(Num+"");
			}
		}
		else
		{
            if (SingletonNoMono<SystemCaller>.Instance.BoardB_Function() == 1)
			{
				IsFunS = true;
				SingletonNoMono<SystemCaller>.Instance.DisplayADNotify(Num+"");
			}
			else
			{
				IsFunS = false;
				SingletonNoMono<SystemCaller>.Instance.HideADNotify(Num+"");
			}
		}
		return IsFunS;
	}
	/// <summary>
	/// Counts only while V_AD_Function() is 1. The counter lives in RCPlayerData and is reset to 0
	/// after ad "7" is shown, so the ad appears on every tenth counted call.
	/// </summary>
	public void ShowAdvertisemenPanel()
	{
		if (SingletonNoMono<SystemCaller>.Instance.V_AD_Function() == 1)
		{
			pd.BackMain ++;
			if (pd.BackMain >= 10)
			{
				SingletonNoMono<SystemCaller>.Instance.DisplayADNotify(7+"");
				pd.BackMain = 0;
			}
		}
	}

    public void Release()
    {
        mInstance = null;
    }
}
