/*
 * Keeps one scene-wide object that sends activity, exchange-code, prize and complaint requests to
 * a web server and also runs the game's per-frame countdowns. Most public request methods check
 * network reachability, report false to their callback at once when offline, and otherwise start a
 * coroutine. The posting coroutines build a JSON body from the Phone_ device fields, store it in
 * the shared Activity_JsonData and run PostData. PostData picks the address from UrlType and hands
 * the reply, or an empty string on error, to AnalyzeJsonData, which writes results into public
 * fields such as b_SaveSuccessful, s_status and l_Probability before the caller's callback runs.
 * Update advances stamina, box, free-box, five challenge and collect timers against RCPlayerData
 * and saves it when one expires, while two string lists hand back queued type|value pairs one at a
 * time in a fixed value order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;

public class ActivityOnlineCtl : MonoSingleton<ActivityOnlineCtl>
{
	/// <summary>
	/// Target type for JsonMapper.ToObject in the power replies; its field names have to match the
	/// reply keys UserEnabled and Probability for the values to be filled.
	/// </summary>
	private class OBActivityPower
	{
		public int UserEnabled;
		public List<int> Probability;
	}

	/// <summary>
	/// Set from the ActivityEnabled key of a status reply; false when the key is absent or the
	/// request failed.
	/// </summary>
	private bool b_ActivityEnabled;
	/// <summary>
	/// Result of the last prize-save reply (wheel, egg or summer); false when the reply lacked
	/// SaveSuccessful or the request failed. Callers read it after their callback fires, because
	/// the callback itself only reports that the request finished.
	/// </summary>
	public bool b_SaveSuccessful;
	/// <summary>
	/// Result of the last exchange submission; it can only become true when the reply carries
	/// Successful, AwardPrize and isGoods together.
	/// </summary>
	public bool b_Successful;
	/// <summary>
	/// Complaint callback kept across the request; AnalyzeJsonData calls it for UrlTouShu replies
	/// and leaves it set afterwards.
	/// </summary>
	public Action<bool> sAction;
	/// <summary>
	/// One-shot callback that AnalyzeJsonData invokes after parsing any reply and then clears; a
	/// second request that sets it before the first reply arrives replaces the first callback.
	/// </summary>
	public Action<int> sAction_inside;
	/// <summary>
	/// When true, fixed device values replace the Phone_ fields in request bodies, and PostData and
	/// AnalyzeJsonData log the body and the reply as errors.
	/// </summary>
	private bool TestIt;
	private bool TestActivity;
	/// <summary>
	/// Selects the address in PostData and the parsing branch in AnalyzeJsonData; values run 0 to
	/// 10 in order and UrlSummerPlate is pinned to 12. NotThing matches no case in either switch.
	/// </summary>
	private enum UrlType
	{
		NotThing,
		UrlActivityOpen,
		UrlActivityPower,
		UrlActivityPlate,
		UrlExchange,
		UrlClean,
		Urlupdate,
		UrlTouShu,
		UrlGetCode,
		UrlEggsPower,
		UrlEggPlate,
		UrlSummerPlate = 12
	}

	/// <summary>
	/// Device identity values copied into request bodies when TestIt is false; nothing in this
	/// class assigns them.
	/// </summary>
	public string Phone_IMEI = string.Empty;
	public string Phone_IMSI = string.Empty;
	public string Phone_MAC = string.Empty;
	public string Phone_versionCode = string.Empty;
	public string Phone_channelid = string.Empty;
	public string Phone_model = string.Empty;
	public string Phone_system = string.Empty;
	public string AddChars = string.Empty;
	public string AddCharsFirst = string.Empty;
	public string AddCharsSecond = string.Empty;
	public string AddCharsThird = string.Empty;
	public string AddCharsFourth = string.Empty;
	public string AddCharsFifth = string.Empty;
	//----------------------------
	public string Phone_ActivityType = string.Empty;
	public int Phone_AwardID = -1;
	/// <summary>
	/// Phone_PhoneNum and Phone_PlayerName are written by both TouShuContextInfo and
	/// ServerContextInfo, so whichever form was filled last supplies them.
	/// </summary>
	public string Phone_PhoneNum = string.Empty;
	public string Phone_serName = string.Empty;
	public string Phone_Address = string.Empty;
	/// <summary>
	/// Serialized body of the next request; each posting coroutine overwrites it right before
	/// starting PostData.
	/// </summary>
	private string Activity_JsonData = string.Empty;
	//----------------------------
	public string Phone_TouShuContent = string.Empty;
	public string Phone_PlayerName = string.Empty;
	public string Phone_Awardaddress = string.Empty;
	/// <summary>
	/// Prize ID last written by PhoneBaseJsonBackToServer and resent by ServerActionStart, so a
	/// prize request has to come before the exchange submission for the two to carry the same ID;
	/// -1 until then.
	/// </summary>
	public int Awardid = -1;
	//----------------------------
	public string Phone_awardCode = string.Empty;
	private string OnlineDay = "OnlineDay";
	private string OnlineTime = "OnlineTime";
	//----------------------------
	private readonly string ActivityEnabled = "ActivityEnabled";
	private readonly string UserEnabled = "UserEnabled";
	/// <summary>
	/// Defaults to 1 and falls back to 1 whenever a power reply cannot be parsed.
	/// </summary>
	public int i_UserEnabled = 1;
	private readonly string Probability = "Probability";
	/// <summary>
	/// Replaced by the Probability list of a power reply and set to null when that reply fails to
	/// parse, so readers have to handle null.
	/// </summary>
	public List<int> l_Probability = new List<int>();
	private readonly string SaveSuccessful = "SaveSuccessful";
	private readonly string Successful = "Successful";
	private readonly string AwardPrize = "AwardPrize";
	public string s_AwardPrize = string.Empty;
	private readonly string isGoods = "isGoods";
	/// <summary>
	/// Taken from isGoods in the exchange reply; 1 when any of the three exchange keys is missing.
	/// </summary>
	private int i_isGoods = -1;
	private readonly string clean = "clean";
	/// <summary>
	/// Taken from the clean key of a UrlClean reply; -1 when clean or sumPrice is missing.
	/// </summary>
	private int i_clean = -1;
	private readonly string sumPrice = "sumPrice";
	private string s_sumPrice = string.Empty;
	/// <summary>
	/// The string values, not the field names, are the keys written on the wire; IMEI and imei are
	/// distinct keys, the complaint body using the lowercase one.
	/// </summary>
	private readonly string IMEI = "IMEI";
	private readonly string imei = "imei";
	private readonly string IMSI = "IMSI";
	private readonly string MAC = "MAC";
	private readonly string versionCode = "versionCode";
	private readonly string channelid = "channelid";
	private readonly string phone = "phone";
	/// <summary>
	/// Writes the key name; the complaint body uses it for the player name, while the exchange body
	/// uses UserName.
	/// </summary>
	private readonly string Playname = "name";
	private readonly string content = "content";
	private readonly string channelId = "channelId";
	private readonly string UserName = "UserName";
	private readonly string awardCode = "awardCode";
	private readonly string status = "status";
	/// <summary>
	/// Taken from status in a code-exchange reply; falls back to "0" with s_code empty when status
	/// or code is missing.
	/// </summary>
	public string s_status = string.Empty;
	private readonly string code = "code";
	public string s_code = string.Empty;
	private readonly string ActivityType = "ActivityType";
	private readonly string AwardID = "AwardID";
	private readonly string PhoneNum = "PhoneNum";
	private readonly string serName = "serName";
	private readonly string Address = "Address";
	private readonly string userType = "userType";
	//---------------------------
	private readonly string urlActivityOpen = "http://app.activity.example:9448/act/award.php?act=status";
	/// <summary>
	/// Addresses chosen by PostData per UrlType; each differs only in its act query value except
	/// the complaint address.
	/// </summary>
	private readonly string urlActivityPower = "http://app.activity.example:9448/act/award.php?act=click";
	private readonly string urlActivityPlate = "http://app.activity.example:9448/act/award.php?act=getAward";
	private readonly string urlExchange = "http://app.activity.example:9448/act/award.php?act=exchange";
	private readonly string urlClean = "http://app.activity.example:9448/act/award.php?act=clean";
	private readonly string urlupdate = "http://app.activity.example:9448/act/award.php?act=query";
	private readonly string urlTouShu = "http://app.activity.example:9448/complain/index.php";
	private readonly string urlGetCode = "http://app.activity.example:9448/act/award.php?act=getCode";
	//----------------------------刮刮乐接口
	private readonly string urlEggsPower = "http://app.activity.example:9448/act/award.php?act=eggsclick";
	private readonly string urlEggsPlate = "http://app.activity.example:9448/act/award.php?act=getEggsAward";
	/// <summary>
	/// Holds the same address as urlActivityPlate, so summer and wheel prize saves differ only in
	/// the ActivityType they send.
	/// </summary>
	private readonly string urlSummerPlate = "http://app.activity.example:9448/act/award.php?act=getAward";
	//------------------------------
	public string ExChange = "DuiHuan";
	/// <summary>
	/// ActivityType values that the public entry points pass into the request builders.
	/// </summary>
	public string RoundZhuanPan = "ZhuanPan";
	public string GoldenEgg = "eggs";
	public string SummerActivity = "SummerActivity";
	/// <summary>
	/// Two independent queues of type|value strings; AddDataInTempList feeds both and each Get
	/// method drains only its own list.
	/// </summary>
	private List<string> TempListA = new List<string>();
	private List<string> TempListB = new List<string>();
	[HideInInspector]
	public bool pIsGame;					//是否在游戏
	[HideInInspector]
	public bool pIsGameBack;					//游戏内返回按钮
	[HideInInspector]
	public int pFreeGiftCount;					//在免费礼包界面的次数，按返回按钮的次数
	[HideInInspector]
	public int pMaxLevel = 20;				//使用地牢的最大级别
	[HideInInspector]
	public int pOpenEndlessIndex = 5;       //关卡可无尽模式的值
	[HideInInspector]
	public int pInSLGPanelCount;
	//the offset of the shader
	[HideInInspector]
	public Vector4 pShaderOffset = Vector4.zero;
	[HideInInspector]
	public bool pShaderOffsetChange;
	//免费CD时间
	public float mFreeEggTotalCount = 30 * 60;
	/// <summary>
	/// Seconds left on the free-box countdown, loaded once by Update from pFreeEggRecordTimer; the
	/// total above is 1800 seconds.
	/// </summary>
	public float mFreeEggTime;
	private bool mIsFreeEgg;
	//每日3次挑战的CD时间
	public float mChallengeTotalCount = 24 * 60 * 60;
	//每日3次挑战的CD时间
	public float mChallengeTotalCount1 = 24 * 60 * 60;
	//每日3次挑战的CD时间
	public float mChallengeTotalCount2 = 24 * 60 * 60;
	//每日3次挑战的CD时间
	public float mChallengeTotalCount3 = 24 * 60 * 60;
	//每日3次挑战的CD时间
	public float mChallengeTotalCount4 = 24 * 60 * 60;
	/// <summary>
	/// Remaining seconds for challenge slots 0 to 4 of challengeNumList, each with a one-day (86400
	/// s) total; the matching mIsChallenge flag records that the saved value has been loaded.
	/// </summary>
	public float mChallengeTime;
	private bool mIsChallenge;
	public float mChallengeTime1;
	private bool mIsChallenge1;
	public float mChallengeTime2;
	private bool mIsChallenge2;
	public float mChallengeTime3;
	private bool mIsChallenge3;
	public float mChallengeTime4;
	private bool mIsChallenge4;
	//砸蛋积满的CD时间
	public float mEggTotalCount = 15 * 60;
	/// <summary>
	/// Seconds left on the box countdown; its full period above is 900 seconds.
	/// </summary>
	public float mEggTime;
	private bool mIsEgg;
	//计时的CD时间
	private const float mPhyTotalCount = 900f;
	/// <summary>
	/// Stamina cap; regeneration stops at 60, one point per 900-second period.
	/// </summary>
	private int mMaxPhy = 60;
	private float mPhyTime;
	private bool mIsPhy;
	//领取关卡奖励的持续时间
	public float CollectTimer = 3f;

	/// <summary>
	/// Read once when the object is created and not reassigned in this class; if it is null then,
	/// every player timer in Update is skipped.
	/// </summary>
	private RCPlayerData pd = RCPlayerData.Instance;


	/// <summary>
	/// Checks the internet connect.
	/// </summary>
	/// <returns><c>true</c>, if internet connect was checked, <c>false</c> otherwise.</returns>
	private bool CheckInternetConnect()
	{
		// Only rules out the NotReachable state; a reachable network can still fail a request,
		// which PostData turns into an empty reply.
		if (Application.internetReachability == NetworkReachability.NotReachable)			return false;
		else																				return true;
	}

	#region 投诉部分
	public void TouShuContextInfo(string _Phone_PhoneNum, string _Phone_PlayerName, string _Phone_TouShuContent)
	{
		// Has to be called before TouShuAction; the body is built two frames after the action
		// starts, so values set in between are the ones sent.
		Phone_PhoneNum = _Phone_PhoneNum;
		Phone_PlayerName = _Phone_PlayerName;
		Phone_TouShuContent = _Phone_TouShuContent;
	}

	/// <summary>
	/// 	//进入投诉界面提交是的数据
	/// </summary>
	public void TouShuAction(Action<bool> _saction = null)
	{
		// Offline, the callback gets false immediately and no coroutine starts; the same pattern
		// guards every other public request method here.
		if (CheckInternetConnect())
		{
			StartCoroutine(TouShuActionState_Data(_saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	/// <summary>
	/// 	Ches the state of the tou shu action_ data.
	/// </summary>
	/// <returns>The tou shu action state_ data.</returns>
	/// <param name="_saction">_saction.</param>
	private IEnumerator TouShuActionState_Data(Action<bool> _saction = null)
	{
		// Kept in sAction because the result is reported from AnalyzeJsonData rather than here:
		// true when any reply text arrived, false on a request error.
		sAction = _saction;
		yield return 0;
		yield return StartCoroutine(TouShuActionStart(_saction));
	}

	/// <summary>
	/// 	Ches the tou shu action start.
	/// </summary>
	/// <returns>The tou shu action start.</returns>
	/// <param name="_saction">_saction.</param>
	private IEnumerator TouShuActionStart(Action<bool> _saction = null)
	{
		yield return 0;
		JsonData data = new JsonData();
		// This body has no IMSI, MAC or version fields and no ActivityType, unlike the exchange
		// and prize bodies.
		data[this.imei] = Phone_IMEI;
		data[this.phone] = Phone_PhoneNum;
		data[this.Playname] = Phone_PlayerName;
		data[this.content] = Phone_TouShuContent;
		data[this.channelId] = this.Phone_channelid;
		Activity_JsonData = JsonMapper.ToJson(data);
		yield return StartCoroutine(PostData(UrlType.UrlTouShu));

	}



	#endregion

	#region 兑换部分


	/// <summary>
	/// 	//输入信息
	/// </summary>
	public void ServerContextInfo(string _Phone_PhoneNum, string _Phone_PlayerName, string _Phone_Awardaddress)
	{
		// Stores the exchange form; ServerActionStart reads these fields when it builds the body.
		Phone_PhoneNum = _Phone_PhoneNum;
		Phone_PlayerName = _Phone_PlayerName;
		Phone_Awardaddress = _Phone_Awardaddress;
	}

	/// <summary>
	/// 	//提交用户信息
	/// </summary>
	public void ServerAction(string ACType = "", Action<bool> _saction = null)
	{
		// ACType defaults to an empty string, which is then sent as ActivityType.
		if (CheckInternetConnect())
		{
			StartCoroutine(ServerAction_Data(ACType, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	/// <summary>
	/// 	Ches the server action_ data.
	/// </summary>
	/// <returns>The server action_ data.</returns>
	/// <param name="ACType">A c type.</param>
	/// <param name="_saction">_saction.</param>
	private IEnumerator ServerAction_Data(string ACType, Action<bool> _saction = null)
	{
		yield return 0;
		yield return StartCoroutine(ServerActionStart(ACType, _saction));
	}

	/// <summary>
	/// 	Ares the server action start.
	/// </summary>
	/// <returns>The server action start.</returns>
	/// <param name="ACType">A c type.</param>
	/// <param name="_saction">_saction.</param>
	private IEnumerator ServerActionStart(string ACType, Action<bool> _saction = null)
	{
		yield return 0;
		JsonData data = new JsonData();
		// With TestIt set, fixed device values replace the collected ones; the rest of the body is
		// the same in both cases.
		if (!TestIt)
		{
			data[this.IMEI] = Phone_IMEI;
			data[this.IMSI] = Phone_IMSI;
			data[this.MAC] = Phone_MAC;
			data[this.versionCode] = Phone_versionCode;
			data[this.channelid] = Phone_channelid;
		}
		else
		{
			data[this.IMEI] = "860000000000000";
			data[this.IMSI] = "460000000000000";
			data[this.MAC] = "02:00:00:00:00:00";
			data[this.versionCode] = "100";
			data[this.channelid] = "6000001";
		}
		data[this.ActivityType] = ACType;
		//------
		data[this.AwardID] = Awardid;
		data[this.PhoneNum] = Phone_PhoneNum;
		data[this.UserName] = Phone_PlayerName;
		data[this.Address] = Phone_Awardaddress;
		Activity_JsonData = JsonMapper.ToJson(data);
		// StartCoroutine runs PostData up to its first yield at once, so the body is encoded into
		// bytes before any other request can overwrite Activity_JsonData.
		yield return StartCoroutine(PostData(UrlType.UrlExchange));
		// True here only means the post finished, even after a network error; the server's verdict
		// is in b_Successful, s_AwardPrize and i_isGoods.
		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}

	#endregion



	#region 检查活动情况
	public void CheckActivityState(Action<bool> _saction)
	{
	}

	private IEnumerator CheckActivityState_Data(Action<bool> _saction)
	{
		sAction = _saction;
		yield return 0;
		yield return 0;
	}
	#endregion

	#region 刮刮乐

	public void EggProbabilityPowerState(Action<bool> _saction)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(EggProbabilityPower(_saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator EggProbabilityPower(Action<bool> _sactionn = null)
	{
		yield return 0;
		// The inner coroutine only stores the given empty callback in sAction_inside; the outer
		// callback then receives true.
		yield return StartCoroutine(EggProbability(this.GoldenEgg, UrlType.UrlEggsPower, (int index) =>
			{

			}));
		if (_sactionn != null)
		{
			_sactionn(true);
			_sactionn = null;
		}
	}

	private IEnumerator EggProbability(string ACType, UrlType urlType, Action<int> i_saction = null)
	{
		sAction_inside = i_saction;
		yield return 0;
	}

	public void EggAwardID(int ID, Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			// ID is sent as AwardID and also stored in Awardid for a later ServerAction.
			StartCoroutine(EggPostAwardID(this.GoldenEgg, UrlType.UrlEggPlate, ID, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator EggPostAwardID(string ACType, UrlType urlType, int ID = -1, Action<bool> _saction = null)
	{
		yield return 0;
		Activity_JsonData = JsonMapper.ToJson(PhoneBaseJsonBackToServer(ACType, ID));
		yield return StartCoroutine(PostData(urlType));
		// True only means the save request finished; b_SaveSuccessful tells whether the server
		// confirmed it.
		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}
	#endregion

	#region 兑换码
	public void ExchangeContextInfo(string _Phone_ExchangeCode)
	{
		// Sent as awardCode by ExchangeStart, which reads it after two frames.
		Phone_awardCode = _Phone_ExchangeCode;
	}

	public void ExchangeAction(Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(Exchange_Data(ExChange, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator Exchange_Data(string ACType, Action<bool> _saction = null)
	{
		yield return 0;
		yield return StartCoroutine(ExchangeStart(ACType, _saction));
	}

	private IEnumerator ExchangeStart(string ACType, Action<bool> _saction = null)
	{
		yield return 0;
		JsonData data = new JsonData();
		// ACType is not written into this body; the code goes out with device fields only and the
		// reply is parsed as UrlGetCode into s_status and s_code.
		if (!TestIt)
		{
			data[this.IMEI] = Phone_IMEI;
			data[this.IMSI] = Phone_IMSI;
			data[this.awardCode] = Phone_awardCode;
			data[this.versionCode] = Phone_versionCode;
			data[this.channelid] = Phone_channelid;
		}
		else
		{
			data[this.IMEI] = "860000000000000";
			data[this.IMSI] = "460000000000000";
			data[this.awardCode] = Phone_awardCode;
			data[this.versionCode] = "100";
			data[this.channelid] = "6000001";
		}
		Activity_JsonData = JsonMapper.ToJson(data);
		yield return StartCoroutine(PostData(UrlType.UrlGetCode));
		// The callback fires with true after any finished post; read s_status and s_code for the
		// outcome.
		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}
	#endregion

	#region 大转盘
	public void ZhuanPanProbabilityPowerState(Action<bool> _saction)
	{
		if (CheckInternetConnect())
		{
			StartCoroutine(ZhuanPanProbabilityPower(_saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator ZhuanPanProbabilityPower(Action<bool> _sactionn = null)
	{
		yield return 0;
		yield return StartCoroutine(ZhuanPanProbability(RoundZhuanPan, UrlType.UrlActivityPower, (int index) =>
			{

			}));
		if (_sactionn != null)
		{
			_sactionn(true);
			_sactionn = null;
		}
	}

	private IEnumerator ZhuanPanProbability(string ACType, UrlType urlType, Action<int> i_saction = null)
	{
		sAction_inside = i_saction;
		yield return 0;
	}

	public void ZhuanPanAwardID(int ID, Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			// Posts the chosen wheel prize; the reply sets b_SaveSuccessful before the callback
			// gets true.
			StartCoroutine(ZhuanPanPostAwardID(RoundZhuanPan, UrlType.UrlActivityPlate, ID, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator ZhuanPanPostAwardID(string ACType, UrlType urlType, int ID = -1, Action<bool> _saction = null)
	{
		yield return 0;
		Activity_JsonData = JsonMapper.ToJson(PhoneBaseJsonBackToServer(ACType, ID));
		yield return StartCoroutine(PostData(urlType));
		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}
	#endregion

	#region 暑期后台
	public void SummerAwardID(int ID, Action<bool> _saction = null)
	{
		if (CheckInternetConnect())
		{
			// Sends SummerActivity as ActivityType to the UrlSummerPlate address, whose reply is
			// parsed the same way as a wheel prize save.
			StartCoroutine(SummerPostAwardID(SummerActivity, UrlType.UrlSummerPlate, ID, _saction));
		}
		else
		{
			if (_saction != null)
			{
				_saction(false);
				_saction = null;
			}
		}
	}

	private IEnumerator SummerPostAwardID(string ACType, UrlType urlType, int ID = -1, Action<bool> _saction = null)
	{
		yield return 0;
		Activity_JsonData = JsonMapper.ToJson(PhoneBaseJsonBackToServer(ACType, ID));
		yield return StartCoroutine(PostData(urlType));
		if (_saction != null)
		{
			_saction(true);
			_saction = null;
		}
	}
	#endregion 


	#region 基础部分
	private void ActivityFlagCtl(int Ac_index, bool flag = true)
	{
	}

	private JsonData PhoneBaseJson(string ACType)
	{
		// Status-request body: device fields, a fixed userType and ActivityType.
		JsonData data = new JsonData();
		if (!TestIt)
		{
			data[this.IMEI] = Phone_IMEI;
			data[this.IMSI] = Phone_IMSI;
			data[this.MAC] = Phone_MAC;
			data[this.versionCode] = Phone_versionCode;
			data[this.channelid] = Phone_channelid;
			data[this.userType] = "2";
		}
		else
		{
			data[this.IMEI] = "860000000000000";
			data[this.IMSI] = "460000000000000";
			data[this.MAC] = "02:00:00:00:00:00";
			data[this.versionCode] = "100";
			data[this.channelid] = "6000001";
			data[this.userType] = "2";
		}
		data[this.ActivityType] = ACType;
		return data;
	}

	private JsonData PhoneBasePowerJson(string ACType)
	{
		// Same body as PhoneBaseJson without userType.
		JsonData data = new JsonData();
		if (!TestIt)
		{
			data[this.IMEI] = Phone_IMEI;
			data[this.IMSI] = Phone_IMSI;
			data[this.MAC] = Phone_MAC;
			data[this.versionCode] = Phone_versionCode;
			data[this.channelid] = Phone_channelid;
		}
		else
		{
			data[this.IMEI] = "860000000000000";
			data[this.IMSI] = "460000000000000";
			data[this.MAC] = "02:00:00:00:00:00";
			data[this.versionCode] = "100";
			data[this.channelid] = "6000001";
		}
		data[this.ActivityType] = ACType;
		return data;
	}

	private JsonData PhoneBaseJsonBackToServer(string ACType, int id)
	{
		// Prize-save body; besides returning it, this writes id into Awardid so a later
		// ServerAction submits the same prize.
		JsonData data = new JsonData();
		if (!TestIt)
		{
			data[this.IMEI] = Phone_IMEI;
			data[this.IMSI] = Phone_IMSI;
			data[this.MAC] = Phone_MAC;
			data[this.versionCode] = Phone_versionCode;
			data[this.channelid] = Phone_channelid;
		}
		else
		{
			data[this.IMEI] = "860000000000000";
			data[this.IMSI] = "460000000000000";
			data[this.MAC] = "02:00:00:00:00:00";
			data[this.versionCode] = "100";
			data[this.channelid] = "6000001";
		}
		data[this.ActivityType] = ACType;
		Awardid = id;
		data[this.AwardID] = id;
		return data;
	}
	#endregion

	#region 检查活动相关信息

	#region 网络跟游戏交互
	private IEnumerator CheckAcivityOpen(string ACType, UrlType urlType, Action<int> i_saction = null)
	{
		// Posts a status query; the reply sets b_ActivityEnabled and then calls i_saction once.
		sAction_inside = i_saction;
		yield return 0;
		Activity_JsonData = JsonMapper.ToJson(PhoneBaseJson(ACType));
		yield return StartCoroutine(PostData(urlType));
	}

	private IEnumerator CheckActivityClean(string ACType, UrlType urlType, int Ac_index, Action<int> i_saction = null)
	{
		sAction_inside = i_saction;
		yield return 0;
	}

	private IEnumerator PostData(UrlType uType)
	{
		// Sends the current Activity_JsonData as a UTF-8 JSON POST and waits for the reply; both
		// the error and success paths call AnalyzeJsonData, so fallback values are written even
		// when the request fails.
		Dictionary<string, string> JsonDic = new Dictionary<string, string>();
		JsonDic.Add("Content-Type", "application/json");
		if (TestIt)
		{
			UnityEngine.Debug.LogError("Activity_JsonData=" + Activity_JsonData);
		}
		byte[] post_data = System.Text.Encoding.UTF8.GetBytes(Activity_JsonData);
		string t_urt = string.Empty;
		// NotThing has no case here, leaving t_urt empty.
		switch (uType)
		{
			case UrlType.UrlActivityOpen:
				t_urt = urlActivityOpen;
				break;
			case UrlType.UrlActivityPower:
				t_urt = urlActivityPower;
				break;
			case UrlType.UrlActivityPlate:
				t_urt = urlActivityPlate;
				break;
			case UrlType.UrlExchange:
				t_urt = urlExchange;
				break;
			case UrlType.UrlClean:
				t_urt = urlClean;
				break;
			case UrlType.Urlupdate:
				t_urt = urlupdate;
				break;
			case UrlType.UrlTouShu:
				t_urt = urlTouShu;
				break;
			case UrlType.UrlGetCode:
				t_urt = urlGetCode;
				break;
			case UrlType.UrlEggsPower:
				t_urt = urlEggsPower;
				break;
			case UrlType.UrlEggPlate:
				t_urt = urlEggsPlate;
				break;
			case UrlType.UrlSummerPlate:
				t_urt = urlSummerPlate;
				break;
		}
		// A WWW with a body sends a POST; the dictionary supplies the JSON content-type header.
		var www = new WWW(t_urt, post_data, JsonDic);
		yield return www;
		// A request error becomes an empty content string, which AnalyzeJsonData replaces with its
		// no-content marker.
		if (www.error != null)
		{
			AnalyzeJsonData(string.Empty, uType);
		}
		else
		{
			AnalyzeJsonData(www.text, uType);
		}
		yield return 0;
	}

	private void AnalyzeJsonData(string content, UrlType uType)
	{
		if (TestIt)
		{
			UnityEngine.Debug.LogError("content=" + content + " utype=" + uType);
		}
		if (string.IsNullOrEmpty(content))
		{
			// The marker keeps ToObject parsing a valid object with none of the expected keys, so
			// each keyed branch drops to its fallback values; the complaint branch compares
			// against the same text to detect failure.
			content = "{\"NoJsonContent\":true}";
		}
		switch (uType)
		{
			case UrlType.UrlActivityOpen:
				JsonData data_0 = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(data_0, this.ActivityEnabled))
				{
					b_ActivityEnabled = bool.Parse(data_0[this.ActivityEnabled].ToString());
				}
				else
				{
					b_ActivityEnabled = false;
				}
				break;
			case UrlType.UrlActivityPower:
				// The old list is cleared before being replaced, so a caller still holding the
				// previous l_Probability reference sees it emptied.
				OBActivityPower data_05 = new OBActivityPower();
				try
				{
					if (l_Probability != null)
					{
						l_Probability.Clear();
					}
					data_05 = JsonMapper.ToObject<OBActivityPower>(content);
					l_Probability = data_05.Probability;
					i_UserEnabled = data_05.UserEnabled;
				}
				catch
				{
					// Any exception during parsing leaves l_Probability null and i_UserEnabled 1;
					// the egg power branch below follows the same rules.
					l_Probability = null;
					i_UserEnabled = 1;
				}
				break;
			case UrlType.UrlActivityPlate:
				JsonData data_1 = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(data_1, this.SaveSuccessful))
				{
					b_SaveSuccessful = bool.Parse(data_1[this.SaveSuccessful].ToString());
				}
				else
				{
					b_SaveSuccessful = false;
				}
				break;
			case UrlType.UrlExchange:
				JsonData data_2 = JsonMapper.ToObject(content);
				// All three keys have to be present; if one is missing all three fields take their
				// fallbacks together.
				if (CheckJsonDataHasKey(data_2, this.Successful) && CheckJsonDataHasKey(data_2, this.AwardPrize) && CheckJsonDataHasKey(data_2, this.isGoods))
				{
					this.b_Successful = bool.Parse(data_2[this.Successful].ToString());
					s_AwardPrize = data_2[this.AwardPrize].ToString();
					i_isGoods = int.Parse(data_2[this.isGoods].ToString());
				}
				else
				{
					this.b_Successful = false;
					s_AwardPrize = string.Empty;
					i_isGoods = 1;
				}
				break;
			case UrlType.UrlClean:
				JsonData data_3 = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(data_3, this.clean) && CheckJsonDataHasKey(data_3, this.sumPrice))
				{
					i_clean = int.Parse(data_3[this.clean].ToString());
					s_sumPrice = data_3[this.sumPrice].ToString();
				}
				else
				{
					i_clean = -1;
					s_sumPrice = string.Empty;
				}
				break;
			case UrlType.Urlupdate:
				// No fields are parsed for this type, but the shared callback below still runs.
				break;
			case UrlType.UrlTouShu:
				if (sAction != null)
				{
					// Example: after a request error content equals the marker, giving false; any
					// non-empty reply, even an error object from the server, gives true.
					sAction(content != "{\"NoJsonContent\":true}");
				}
				break;
			case UrlType.UrlGetCode:
				JsonData data_6 = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(data_6, this.status) && CheckJsonDataHasKey(data_6, this.code))
				{
					s_status = data_6[this.status].ToString();
					s_code = data_6[this.code].ToString();
				}
				else
				{
					this.s_status = "0";
					s_code = string.Empty;
				}
				break;
			case UrlType.UrlEggsPower:
				OBActivityPower data_7 = new OBActivityPower();
				try
				{
					if (l_Probability != null)
					{
						l_Probability.Clear();
					}
					data_7 = JsonMapper.ToObject<OBActivityPower>(content);
					l_Probability = data_7.Probability;
					i_UserEnabled = data_7.UserEnabled;
				}
				catch
				{
					l_Probability = null;
					i_UserEnabled = 1;
				}
				break;
			case UrlType.UrlEggPlate:
				JsonData data_8 = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(data_8, this.SaveSuccessful))
				{
					b_SaveSuccessful = bool.Parse(data_8[this.SaveSuccessful].ToString());
				}
				else
				{
					b_SaveSuccessful = false;
				}
				break;
			case UrlType.UrlSummerPlate:
				JsonData data_9 = JsonMapper.ToObject(content);
				if (CheckJsonDataHasKey(data_9, this.SaveSuccessful))
				{
					b_SaveSuccessful = bool.Parse(data_9[this.SaveSuccessful].ToString());
				}
				else
				{
					b_SaveSuccessful = false;
				}
				break;
		}
		// Runs after every branch, so whichever coroutine set sAction_inside is notified once,
		// always with the value 1, and the slot is cleared.
		if (sAction_inside != null)
		{
			sAction_inside(1);
			sAction_inside = null;
		}
	}
	#endregion

	#region 解释活动内容
	private bool CheckJsonDataHasKey(JsonData _jsondata, string key)
	{
		// Returns false for null data; otherwise looks the key up through JsonData's IDictionary
		// view.
		bool flag = false;
		IDictionary dic = _jsondata;
		if (dic == null)
		{
			return flag;
		}
		if (dic.Contains(key))
		{
			flag = true;
		}
		return flag;
	}
	#endregion
	#endregion
	
	#region 测试面板上显示信息
	/// <summary>
	/// Debugs the phone information.
	/// </summary>
	public void DebugPhoneInformation()
	{
		// Logs the device fields as one error-level message.
		UnityEngine.Debug.LogError("Phone_IMEI=" + Phone_IMEI + "\n Phone_IMSI=" + Phone_IMSI + "\n Phone_MAC="
		+ Phone_MAC + "\n Phone_versionCode=" + Phone_versionCode + "\n Phone_channelid=" + Phone_channelid);

	}
	#endregion

	#region 随机生成伪随机数年数组最后调用的另一个函数

	[HideInInspector]
	public int ListACount
	{
		get
		{
			return TempListA.Count;
		}
	}

	[HideInInspector]
	public int ListBCount
	{
		get
		{
			return TempListB.Count;
		}
	}

	public void ClearListB()
	{
		TempListB.Clear();
	}

	public void ClearListA()
	{
		TempListA.Clear();
	}

	/// <summary>
	/// Adds the data in temporary list.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="value">Value.</param>
	public void AddDataInTempList(int type, int value)
	{
		// Pairs are stored as text, e.g. type 4 with value 2 becomes "4|2"; a pair already present
		// is not added again, so each list holds distinct pairs.
		if (!TempListA.Contains(type.ToString() + "|" + value.ToString()))
		{
			TempListA.Add(type.ToString() + "|" + value.ToString());
		}
		if (!TempListB.Contains(type.ToString() + "|" + value.ToString()))
		{
			TempListB.Add(type.ToString() + "|" + value.ToString());
		}
	}

	/// <summary>
	/// Gets the data in temporary list a.
	/// </summary>
	/// <returns>The data in temporary list a.</returns>
	public Dictionary<int, int> GetDataInTempListA()
	{
		// Returns one pair from TempListA and removes it; see CommonPart for which pair is chosen.
		return CommonPart(TempListA);
	}

	/// <summary>
	/// Gets the data in temporary list b.
	/// </summary>
	/// <returns>The data in temporary list b.</returns>
	public Dictionary<int, int> GetDataInTempListB()
	{
		return CommonPart(TempListB);
	}

	private Dictionary<int, int> CommonPart(List<string> Target)
	{
		// Returns a one-entry dictionary for the pair that sorts last and removes that pair from
		// Target, so repeated calls drain the list. Example: ["3|1","5|0","7|2"] sorts to
		// ["3|1","7|2","5|0"], returns {5:0} and leaves ["3|1","7|2"]; the next call returns
		// {7:2}.
		Dictionary<int, int> Target_Dictionary = new Dictionary<int, int>();
		List<string> orderedList = SortBySpecialValue(Target);
		int index = 0;
		if (orderedList.Count >= 1)
		{
			index = orderedList.Count - 1;
		}
		Target_Dictionary.Add(int.Parse(orderedList[index].Split(new char[] {'|'})[0]),
			int.Parse(orderedList[index].Split(new char[] {'|'})[1]));
		Target.Remove(orderedList[index]);
		return Target_Dictionary;
	}

	private List<string> SortBySpecialValue(List<string> originList)
	{
		// Collects entries by value in passes: i steps 2, 1, 0, so value_type[i] is 1, then 2,
		// then 0, and entries keep their list order within a pass.
		List<string> result = new List<string>();
		int[] value_type = { 0, 2, 1 };
		int i = 3;
		do
		{
			i--;
			for (int j = 0, listCount = originList.Count; j < listCount; j++)
			{
				int valueTemp = int.Parse(originList[j].Split(new char[] {'|'})[1]);
				if (valueTemp == value_type[i])
				{
					result.Add(originList[j]);
				}
			}
		} while (originList.Count > result.Count);
		return result;
	}
	#endregion

	#region 各种时间接口
	/// <summary>
	/// Read-only accessors for the timer fields; the remaining times change only in Update.
	/// </summary>
	public float pFreeEggTotalCount
	{
		get
		{
			return mFreeEggTotalCount;
		}
	}

	public float pFreeEggTime
	{
		get
		{
			return mFreeEggTime;
		}
	}

	public float pChallengeTotalCount
	{
		get
		{
			return mChallengeTotalCount;
		}
	}

	public float pChallengeTime
	{
		get
		{
			return mChallengeTime;
		}
	}

	public float pChallengeTotalCount1
	{
		get
		{
			return mChallengeTotalCount1;
		}
	}

	public float pChallengeTime1
	{
		get
		{
			return mChallengeTime1;
		}
	}

	public float pChallengeTotalCount2
	{
		get
		{
			return mChallengeTotalCount2;
		}
	}

	public float pChallengeTime2
	{
		get
		{
			return mChallengeTime2;
		}
	}

	public float pChallengeTotalCount3
	{
		get
		{
			return mChallengeTotalCount3;
		}
	}

	public float pChallengeTime3
	{
		get
		{
			return mChallengeTime3;
		}
	}

	public float pChallengeTotalCount4
	{
		get
		{
			return mChallengeTotalCount4;
		}
	}

	public float pChallengeTime4
	{
		get
		{
			return mChallengeTime4;
		}
	}

	public float pEggTotalCount
	{
		get
		{
			return mEggTotalCount;
		}
	}

	public float pEggTime
	{
		get
		{
			return mEggTime;
		}
	}

	/// <summary>
	/// Returns the constant 900-second stamina period.
	/// </summary>
	public float pPhyTotalCount
	{
		get
		{
			return mPhyTotalCount;
		}
	}

	public int pMaxPhy
	{
		get
		{
			return mMaxPhy;
		}
	}

	public float pPhyTime
	{
		get
		{
			return mPhyTime;
		}
	}
	#endregion

	private void Update()
	{
		// Every timer below subtracts Time.unscaledDeltaTime, so they keep running while
		// Time.timeScale is 0.
		if (pd != null)
		{
			if (pd.pPhysical < mMaxPhy)
			{
				// The saved timer is read only once; mIsPhy is not cleared anywhere here, so later
				// drops below the cap resume from the in-memory mPhyTime rather than the record.
				if (!mIsPhy)
				{
					mIsPhy = true;
					mPhyTime = pd.pPhyRecordTimer;
					// A record of 0 or less starts a full 900-second period.
					if (mPhyTime <= 0)
					{
						mPhyTime = mPhyTotalCount;
					}
				}

				mPhyTime -= Time.unscaledDeltaTime;
				// Example: with 50 stamina and no record, a point is added every 900 seconds,
				// reaching 60 after 9000 seconds of running time.
				if (mPhyTime <= 0)
				{
					mPhyTime = mPhyTotalCount;
					pd.pPhysical++;
					pd.Save();
				}
			}
			else
			{
				// At or above the cap the stored record is held at one full period.
				pd.pPhyRecordTimer = mPhyTotalCount;
			}
		}

		//箱子时间
		if (pd != null)
		{
			if (!mIsEgg)
			{
				mIsEgg = true;
				// Loaded once; a non-positive record starts a fresh 900-second countdown only when
				// EggLq is 0, otherwise the expired value is kept.
				mEggTime = pd.pEggRecordTimer;
				//记录 <= 0 是新的倒计时; 孵化中 (EggLq 1) 的是退出前已走完的, 保持走完
				if (mEggTime <= 0 && pd.EggLq == 0)
				{
					mEggTime = mEggTotalCount;
				}
			}

			// Counts down only while pd.isClickEgg is set.
			if (pd.isClickEgg)
			{
				mEggTime -= Time.unscaledDeltaTime;
			}

			if (mEggTime <= 0)
			{
				// Clamped to 0; this block does not restart the countdown, so while it stays 0 the
				// flag clear and Save repeat on each frame.
				mEggTime = 0;
				pd.isClickEgg = false;
				pd.Save();
			}
		}

		//免费CD时间
		if (pd != null)
		{
			if (!mIsFreeEgg)
			{
				mIsFreeEgg = true;
				// Same load rule as the box timer, using FreeEggLq and an 1800-second period.
				mFreeEggTime = pd.pFreeEggRecordTimer;
				//同上: 领取中 (FreeEggLq 1) 的记录 <= 0 是退出前已走完的
				if (mFreeEggTime <= 0 && pd.FreeEggLq == 0)
				{
					mFreeEggTime = mFreeEggTotalCount;
				}
			}

			if (pd.isClickFree)
			{
				// Counts down only while isClickFree is set; the value is not clamped and may end
				// slightly below zero, after which clearing the flag stops the countdown.
				mFreeEggTime -= Time.unscaledDeltaTime;
			}
			if (mFreeEggTime <= 0)
			{
				pd.isClickFree = false;
				pd.Save();
			}


		}
		//每日3次挑战时间
		//01
		if (pd != null)
		{
			if (!mIsChallenge)
			{
				mIsChallenge = true;
				// Slot 0 loads its record once and starts a full day when the record is 0 or less.
				mChallengeTime = pd.pChallengeRecordTimer;
				if (mChallengeTime <= 0)
				{
					mChallengeTime = mChallengeTotalCount;
				}
			}

			// Slot 0 counts down only while its count in challengeNumList is 3; after 86400
			// seconds the count is set back to 1 and saved. Slots 1 to 4 below repeat this with
			// their own timers and records.
			if (pd.challengeNumList[0] == 3)
			{
				mChallengeTime -= Time.unscaledDeltaTime;
			}

			if (mChallengeTime <= 0)
			{
				pd.challengeNumList[0] = 1;
				pd.Save();
			}
		}
		//02
		if (pd != null)
		{
			if (!mIsChallenge1)
			{
				mIsChallenge1 = true;
				mChallengeTime1 = pd.pChallengeRecordTimer1;
				if (mChallengeTime1 <= 0)
				{
					mChallengeTime1 = mChallengeTotalCount1;
				}
			}

			if (pd.challengeNumList[1] == 3)
			{
				mChallengeTime1 -= Time.unscaledDeltaTime;
			}

			if (mChallengeTime1 <= 0)
			{
				pd.challengeNumList[1] = 1;
				pd.Save();
			}
		}
		//03
		if (pd != null)
		{
			if (!mIsChallenge2)
			{
				mIsChallenge2 = true;
				mChallengeTime2 = pd.pChallengeRecordTimer2;
				if (mChallengeTime2 <= 0)
				{
					mChallengeTime2 = mChallengeTotalCount2;
				}
			}

			if (pd.challengeNumList[2] == 3)
			{
				mChallengeTime2 -= Time.unscaledDeltaTime;
			}

			if (mChallengeTime2 <= 0)
			{
				pd.challengeNumList[2] = 1;
				pd.Save();
			}
		}
		//04
		if (pd != null)
		{
			if (!mIsChallenge3)
			{
				mIsChallenge3 = true;
				mChallengeTime3 = pd.pChallengeRecordTimer3;
				if (mChallengeTime3 <= 0)
				{
					mChallengeTime3 = mChallengeTotalCount3;
				}
			}

			if (pd.challengeNumList[3] == 3)
			{
				mChallengeTime3 -= Time.unscaledDeltaTime;
			}

			if (mChallengeTime3 <= 0)
			{
				pd.challengeNumList[3] = 1;
				pd.Save();
			}
		}
		//05
		if (pd != null)
		{
			if (!mIsChallenge4)
			{
				mIsChallenge4 = true;
				// Slot 4 is the highest index read, so challengeNumList needs at least five
				// entries.
				mChallengeTime4 = pd.pChallengeRecordTimer4;
				if (mChallengeTime4 <= 0)
				{
					mChallengeTime4 = mChallengeTotalCount4;
				}
			}

			if (pd.challengeNumList[4] == 3)
			{
				mChallengeTime4 -= Time.unscaledDeltaTime;
			}

			if (mChallengeTime4 <= 0)
			{
				pd.challengeNumList[4] = 1;
				pd.Save();
			}
		}

		// While ShowCollect is set it stays up for CollectTimer seconds (3), then is cleared and
		// the timer refilled for the next time.
		if (SEHGameData.Instance.ShowCollect)
		{
			if (CollectTimer > 0)
			{
				CollectTimer -= Time.unscaledDeltaTime;
			}
			else
			{
				SEHGameData.Instance.ShowCollect = false;
				CollectTimer = 3f;
			}
		}

		// Called on every frame, independent of the timers above.
		SingletonNoMono<SystemCaller>.Instance.exitData();

	}
}
