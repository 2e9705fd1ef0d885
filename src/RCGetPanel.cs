/*
 * Shows a reward popup. GetPropContextInfo carries an item id to count dictionary, a title name, a
 * listener and a callback. ShowRCGetPanel.Init wraps them in a context, asks the current game
 * state to create RCGetPanel with it, shows the panel and plays a sound. SetStateData picks the
 * title sprite and clones one row per dictionary entry. OnShow starts an auto-hide timer that
 * Update ticks with unscaled time. OnHide removes the rows, runs the callback once and resumes
 * game time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GetPropContextInfo : AbstractStruct
{
	public Dictionary<int, int> dictionary;
	
	public string ImgName;
	
	public string Path;
	
	public IOnGetRewardFinish mListener;
	
	public Action<bool> action;
	
	public GetPropContextInfo(Dictionary<int, int> _dictionary, string path = "", string imgName = "", IOnGetRewardFinish listener = null , Action<bool> _SAction = null)
	{
		this.dictionary = _dictionary;
		this.Path = path;
		this.ImgName = imgName;
		this.mListener = listener;
		this.action = _SAction;
	}
}

/// <summary>
/// 类名: 显示获得界面
/// </summary>
public class ShowRCGetPanel{

	public ShowRCGetPanel()
	{
		
	}


	/// <summary>
	/// 函数名: 创建获得面板<para/>
	/// 描述: 初始化面板所有属性
	/// </summary>
	/// <param name="_dict">道具信息</param>
	/// <param name="_path">图片路径</param>
	/// <param name="_title">面板标题</param>
	public void Init(Dictionary<int, int> _dict, string _path, string _title, IOnGetRewardFinish listener = null,Action<bool> _SAction = null)
	{
		RCGetPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGetPanel> (new GetPropContextInfo (_dict, _path, _title, listener,_SAction));

		if (null != panel) 
		{
			panel.Show ();
			SEHAudioManager.Instance.PlayAudio ("GetReward", false, true, AudioType.Sound);
		}
	}
}

public class RCGetPanel : UIBoxBase
{
	private const string PATH = "Image/RCat/RCGetPanel/";
	
	private UIImage mTitleImg;
	
	private GameObject mPropContent;
	
	private GameObject mOrginProp;
	
	private UIButton mBtnSure;
	
	private GetPropContextInfo mGetPropContextInfo;

	private List<UIImageTextDot> mImgTextList = new List<UIImageTextDot> ();

	public Timer panelHideTimer;

	/// <summary>
	/// The value is in seconds. A value of 0 creates no timer, and Update then skips ticking it.
	/// </summary>
	public int automaticHideTime = 2; //自动关闭时间(0为不关闭)

	/// <summary>
	/// 函数名: OnCreate<para/>
	/// 描述: 生成面板<para/>
	/// </summary>
	#region override funtion
	protected override void OnCreate()
	{
		mTitleImg = GetElement<UIImage>("Content/Title");
		
		mPropContent = base.transform.FindChild("Content/Item").gameObject;
		
		// Child "1" is the row template. It is hidden so that only its clones show.
		mOrginProp = mPropContent.transform.FindChild("1").gameObject;
		mOrginProp.gameObject.SetActive(false);
		
		mBtnSure = GetElement<UIButton>("Content/BtnSure");
		mBtnSure.OnBindEventClick(OnButtonClick);
	}


	/// <summary>
	/// 函数名: SetStateData<para/>
	/// 描述: 界面设置<para/>
	/// </summary>
	/// <param name="data">传过来的类，根据传入的类信息初始化界面</param>
	/// <param name="prePanel">上一个面板的读取的对象</param>
	public override void SetStateData(object data, UIBoxBase prePanel = null)
	{
		mGetPropContextInfo = data as GetPropContextInfo;
		
		if (null == mGetPropContextInfo)
		{
			return;
		}
		
		// Only "hdjl" selects that title. Any other name, including empty, gets the "gmcg" sprite.
		if (mGetPropContextInfo.ImgName == "hdjl")
		{
			mTitleImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", "hdjl")));

		}
		else
		{
			mTitleImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", "gmcg")));
		}
		Dictionary<int, int> tempdict = mGetPropContextInfo.dictionary;
		int count = 0;
		// mImgTextList is indexed by count, which assumes the list starts empty. OnHide keeps that
		// true by clearing it.
		foreach (KeyValuePair<int, int> kvp in tempdict)
		{
			
			mImgTextList.Add(AddElement<UIImageTextDot>(mOrginProp, "ContextInfo" + count));
			mImgTextList[count].gameObject.SetActive(true);
			mImgTextList[count].refresh(PATH, kvp.Key, kvp.Value.ToString(), true, this);
			count++;
		}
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

		// Game time is paused during play. The timer still advances because Update uses
		// unscaledDeltaTime.
		if(Application.loadedLevelName == "GameScreen" || MonoSingleton<ActivityOnlineCtl>.Instance.pIsGame)  //玩法时应暂停
		{
			TimeManager.Instance.GamePause ();
		}

		// Draws on the Effect sorting layer, pushed to z -500.
		GetComponent<Canvas>().sortingLayerName = "Effect";
		transform.localPosition = new Vector3(0f, 0f, -500f);
	}
	
	protected override void OnHide()
	{
		base.OnHide();
		RemoveDynamicElements(true);
		if (mImgTextList != null)
			mImgTextList.Clear();
		
		if (mGetPropContextInfo.action != null)
		{
			// The callback runs once and is then cleared. It fires on both the timer path and the
			// button path.
			mGetPropContextInfo.action(true);
			mGetPropContextInfo.action = null;
		}
		
		mGetPropContextInfo = null;
		TimeManager.Instance.GameResumeSpecial();
	}


	void Update()
	{
		if (automaticHideTime != 0) 
		{
			panelHideTimer.Update(Time.unscaledDeltaTime);
		}
	}


	/// <summary>
	/// The timer is stopped and destroyed before Hide so that it cannot fire again.
	/// </summary>
	private void panelHideAction(ParamTable pd)
	{
		panelHideTimer.Stop();
		panelHideTimer.Destroy();
		Hide();
	}

	protected override void OnButtonClick(GameObject go)
	{
		if (go == mBtnSure.gameObject)
		{
			if (mGetPropContextInfo != null && mGetPropContextInfo.mListener != null)
			{
				// Only the button path notifies the listener. Auto-hide skips onFinish.
				mGetPropContextInfo.mListener.onFinish();
			}
			
			Hide();
		}
	}
	#endregion
}
