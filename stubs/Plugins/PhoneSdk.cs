// Stand-in for the phone SDK that SystemCaller reaches on a device (ads, analytics, the
// publisher's online switches and screens). Nothing is shown: an ad is reported watched at once,
// an event or a screen request is written to the log, and each switch answers a fixed value,
// the one under which the game's own screens run and no paid item is handed out unpaid.
using System;
using UnityEngine;

namespace PhoneSdk
{
	public static class Sdk
	{
		public static int GetSwitch(string name)
		{
			switch (name)
			{
				// 0: results, revive and egg screens run as the game's own screens (gems), no video ads
				case "V_AD_Function": return 0;
				// ad boards off
				case "BoardA_Function": return 0;
				case "BoardB_Function": return 0;
				case "BoardD_Function": return 0;
				// 1: the gift's buy button reads "buy now"
				case "Buy_Function": return 1;
				// 1: back from a run, the role screen shows a role
				case "DropA_Function": return 1;
				case "DropC_Function": return 0;
				case "DropD_Function": return 0;
				case "EAni_Function": return 0;
				// the publisher's activity, more-games and official-account screens are off
				case "GameAct_Function": return 0;
				case "MoreGame_Function": return 0;
				case "OfficialAccount_Control": return 0;
				// 1: the main screen shows the complaint button
				case "TouShu_Ctl": return 1;
				// 0: a buy tap orders at once; closing a gift orders nothing
				case "PackageType": return 0;
				case "PaymentForCancel": return 0;
				case "PublishMentGame": return 0;
				// 0: no full-screen buy areas on gifts
				case "ScreenControl": return 0;
				// the price hint is shown, fully opaque
				case "ShowTip_Function": return 1;
				case "ShowTipHD_Function": return 2;
				case "VersionType_Function": return 0;
				case "advertisement": return 0;
			}
			return 0;
		}

		public static float GetFloat(string name)
		{
			// PackageDelayTime: no delay after a buy tap
			return 0f;
		}

		public static string GetString(string name)
		{
			// AboutInfo: the settings show the about button; TouShuPhoneNumber, TouShuQQNumber: the
			// publisher gives none
			return name == "AboutInfo" ? "Runner game 1.0" : string.Empty;
		}

		/// <summary>
		/// Shows nothing and reports the ad watched at once.
		/// </summary>
		public static void ShowAd(string id, Action<string> onWatched)
		{
			Debug.Log("[SDK] ad " + id + " shown");
			onWatched(id);
		}

		public static void HideAd(string id)
		{
			Debug.Log("[SDK] ad " + id + " hidden");
		}

		public static void ShowBanner(string id)
		{
			Debug.Log("[SDK] banner " + id + " shown");
		}

		public static void LogEvent(string name, string key, string value)
		{
			Debug.Log("[SDK] event " + name + " " + key + " " + value);
		}

		/// <summary>
		/// Called every frame so that the publisher's exit dialog can follow the back key; there
		/// is none here.
		/// </summary>
		public static void ExitData()
		{
		}

		/// <summary>
		/// A screen or service of the publisher (activity, more games, tips, level report ...).
		/// </summary>
		public static void Call(string method, string arg)
		{
			Debug.Log("[SDK] " + method + " " + arg);
		}
	}
}
