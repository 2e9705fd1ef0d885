/*
 * Shows acquired roles one at a time. setparam displays the first id in the list, removes it from
 * the list and restarts the auto-hide timer. Outside the activity game the role is a rendered
 * model, and inside it the role is a sprite. Each timeout or sure tap shows the next remaining id.
 * When none remain, the panel grants the shop's bonus items (unless shopid is 34), may open
 * RCGetPanel, notifies the listener, hides and runs the callback once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//获得角色
public class RCGetRolePanel : UIBoxBase
{
	private const string GETROLEPATH = "Image/RCat/RCUIRoleInfo/{0}";	
	private UIRawImage mRawImg;
	
	private UIImage mRoleImg;	
	private UIImage mNameImg;
	private UIButton mBtnSure;
	
	public Timer panelHideTimer;
	
	private RenderIdleUnit mIdlesUnit;
	
	public int automaticHideTime = 2; //自动关闭时间(0为不关闭)
	private IOnGetRewardFinish mListener;
	private Action<bool> SAction;
	private int GiftIndex;
	/// <summary>
	/// Holds the caller's own list, so the removals made by setparam empty that list.
	/// </summary>
	List<int> x_list = new List<int>();
	
	protected override void OnCreate()
	{
		mBtnSure = GetElement<UIButton>("Content/BtnSure");
		mBtnSure.OnBindEventClick(OnButtonClick);
		mRawImg = GetElement<UIRawImage>("Content/Role/RoleRawImg");
		mRoleImg = GetElement<UIImage>("Content/RoleImg");
		mNameImg = GetElement<UIImage>("Content/Role/name");
	}

	protected override void OnShow()
	{
		base.OnShow();
	
		SEHAudioManager.Instance.PlayAudio ("GetReward", false, true, AudioType.Sound);
		
		if (automaticHideTime != 0)
		{
			panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);
			panelHideTimer.Start ();
		}

		
		if(MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame)  //玩法时应暂停
		{
			TimeManager.Instance.GamePause ();
		}
	}
	
	protected override void OnHide()
	{
		base.OnHide();

		if (mIdlesUnit != null)
		{
			mIdlesUnit.ReleaseSourse();
			mIdlesUnit = null;
		}
		if(GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame){
			if(GameStateManager.Instance.pCurrentGS.GetUIPage<RCPausePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<RCPausePanel>().pIsShow){
				return;
			}
			if(GameStateManager.Instance.pCurrentGS.GetUIPage<RCRebornPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<RCRebornPanel>().pIsShow){
				return;
			}
			// Game time stays paused while more roles are queued.
			if(x_list.Count > 0){
				return;
			}
			TimeManager.Instance.GameResume();
		}  
		
	}
	
	void Update()
	{ 
		if (automaticHideTime != 0)
		{
			
			panelHideTimer.Update(Time.unscaledDeltaTime);
			
		}
	}
	
	/// <summary>
	/// Stops and destroys the expired timer first. It then either shows the next role or finishes
	/// the sequence.
	/// </summary>
	private void panelHideAction(ParamTable param)
	{ 
		panelHideTimer.Stop();
		panelHideTimer.Destroy();
		if (x_list.Count > 0)
		{
			if (automaticHideTime != 0)
			{
				panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);
				panelHideTimer.Start ();
			}
			setparam(GiftIndex ,x_list, mListener, SAction);
			
		}
		else
		{
			// The bonus items come from the additional dictionary of the current shop entry and
			// are all added through AddAll. The popup opens only if IsPropInfo accepts the first
			// key.
			if(SEHGameData.Instance.shopid != 34)
			{ 
				//获取附赠
				Dictionary<int, int> fujiaDict = ConfigDataT<RCShopData>.dataMap[SEHGameData.Instance.shopid].additional;
				
				//addAll add缺少的道具	
				RCPlayerData pd = RCPlayerData.Instance;
				List<int> addIndexList = new List<int>();
				foreach (KeyValuePair<int, int> kvp in fujiaDict)
				{
					pd.AddAll(kvp.Key, kvp.Value);
					addIndexList.Add(kvp.Key);
				}
				
				//获得道具后，无论商店购买还是任务购买都需进行弹窗提示
				if(pd.IsPropInfo(pd.FirstKey(fujiaDict)))
				{
					ShowRCGetPanel show = new ShowRCGetPanel();
					show.Init(fujiaDict, string.Empty, "Title");   
				}            
			}
			
			
			//道具-结束
			if (mListener != null)
			{
				mListener.onFinish();
			}
			
			Hide();
			
			if (SAction != null)
			{
				SAction(true);
				SAction = null;
			}
		}
		
	}
	public void setparam(int index , List<int> x_int, IOnGetRewardFinish onFinish = null , Action<bool> _saction = null)
	{ 
		
		if(MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame)  //玩法时应暂停
		{
			TimeManager.Instance.GamePause ();
		}
		SAction = _saction;
		if (panelHideTimer != null){
			panelHideTimer.Stop ();
			panelHideTimer.Destroy ();
		}
		
		if (automaticHideTime != 0)
		{
			panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);
			panelHideTimer.Start();
		}  
		
		GiftIndex = index;
		
		x_list = x_int;
		// Takes the first remaining id. Remove later deletes its first occurrence, so [5, 7] shows
		// 5 and then 7.
		int InId = x_list[0];
		
		if(MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame == false)
		{ 
			mRawImg.Show ();
			mRoleImg.Hide ();
			if (mIdlesUnit == null)
			{
				mIdlesUnit = new RenderIdleUnit(mRawImg);
			}
			mIdlesUnit.ClearIdles(-0.5f);			
			mIdlesUnit.pRenderTexObj.pCameraOrthographicSize = 1.77f;
			// The model is spawned with a downward offset to fit the 1.77 orthographic camera and
			// is started with IdleTrigger.
			Animator ani = mIdlesUnit.AddIdle(InId, new Vector3(0, -1.13f, 0));
			mIdlesUnit.pIdleTrans.localEulerAngles = Vector3.zero;
			ani.SetTrigger("IdleTrigger");
		}
		else
		{
			mRawImg.Hide ();
			mRoleImg.Show ();
			// A role id of 5 loads "Image/RCat/RCUIRoleInfo/r_5" here and "n_5" for the name.
			mRoleImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETROLEPATH, "r_" + InId)));
		}
		mNameImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETROLEPATH, "n_" + InId)));
		mListener = onFinish;	 
		x_list.Remove(InId);
		
		
	}
	protected override void OnButtonClick(GameObject go)
	{
		if (go == mBtnSure.gameObject)
		{
			
			// As on the auto-close path, the bonus is granted only after the last role.
			if(x_list.Count == 0 && SEHGameData.Instance.shopid != 34)
			{ 
				//获取附赠
				Dictionary<int, int> fujiaDict = ConfigDataT<RCShopData>.dataMap[SEHGameData.Instance.shopid].additional;
				
				//addAll add缺少的道具	
				RCPlayerData pd = RCPlayerData.Instance;
				List<int> addIndexList = new List<int>();
				foreach (KeyValuePair<int, int> kvp in fujiaDict)
				{
					pd.AddAll(kvp.Key, kvp.Value);
					addIndexList.Add(kvp.Key);
				}
				
				//获得道具后，无论商店购买还是任务购买都需进行弹窗提示
				if(pd.IsPropInfo(pd.FirstKey(fujiaDict)))
				{
					ShowRCGetPanel show = new ShowRCGetPanel();
					show.Init(fujiaDict, string.Empty, "Title");   
				}            
			}
			// More roles remain, so the next one is shown and the listener and callback carry
			// over.
			if (x_list.Count > 0)
			{
				if (automaticHideTime != 0)
				{
					panelHideTimer = Timer.CreateTimer(automaticHideTime, panelHideAction, null);
					panelHideTimer.Start ();
				}
				setparam(GiftIndex ,x_list, mListener, SAction);
				
			}
			else
			{
				//道具-结束
				if (mListener != null)
				{
					mListener.onFinish();
				}
				
				Hide();
				
				if (SAction != null)
				{
					SAction(true);
					SAction = null;
				}
			}
		}
	}
}
