/*
 * Runs the egg-opening sequence. OnShow resets the panel, renders the "Egg_" model into RawEggPic
 * and starts a 1.5-second coroutine that allows the first tap. That tap plays the hatch animation,
 * and after 2.5 seconds EggShow either hands a pet egg over to RCPetShowPanel or switches an item
 * egg (type 3) into reveal mode. In reveal mode each tap shows and grants the next rolled item.
 * The tap after the last item shows the summary list and the close button. Closing removes the
 * head of pEggList and reopens RCEggPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RCGetBoxPanel : UIBoxBase
{
	/// <summary>
	/// Delay in seconds between the hatch tap and EggShow.
	/// </summary>
	private float ShowPetPanelTimer = 2.5f;
	/// <summary>
	/// Indexed by eggTypeId - 1, so eggTypeId must be 1 to 3.
	/// </summary>
	private List<Vector3> EggPos = new List<Vector3>{new Vector3(0f , -0.9f , 0f),new Vector3(0.25f , -0.9f , 0f),new Vector3(0.25f , -0.9f , 0f),};

	private UIRawImage RawEggPic;
	private RenderIdleUnit mIdleUnitEgg;
	private Animator aniEgg;
	private Vector3 eggScale = new Vector3(0.3f , 0.3f , 1);
	private const float mSmallOS = 1.72f;
	private Vector3 mSmallPos = new Vector3(0 , -1f , 0);
	/// <summary>
	/// CanAdd gates the hatch tap. CanShowProp gates item reveals and is set only by EggShow for
	/// egg type 3.
	/// </summary>
	private bool CanAdd;
	private bool CanShowProp;
	private UIImage Mask;
	private GameObject Effect;
	private RCPlayerData pd=RCPlayerData.Instance;
	private float ShowTimer;
	private bool isShowBox ;
	private UIButton ShowProp;
	/// <summary>
	/// Position of the next item to reveal in ShowPropList and GetOrNot. It starts at 0 and
	/// advances once per reveal tap.
	/// </summary>
	private int PropId;
	/// <summary>
	/// Number shown in BoxNumText. It starts at the count of rolled items and drops on every reveal
	/// after the first.
	/// </summary>
	private int PropMainNum;
	private GameObject ShowPropItem;
	private GameObject ShowPropListItem;


	private List<ShowPropItem> ShowPropList=new List<ShowPropItem>();
	private List<PropItem> PropList=new List<PropItem>();

	private UIButton mBtnClose;
	private UIImage BoxBg;
	private UIImage BoxNum;
	private UIText BoxNumText;
	private UIImage DEgg;
	/// <summary>
	/// Config slot indices of the items that passed their roll, kept in step with ShowPropList.
	/// </summary>
	private List<int> GetOrNot = new List<int>();
	private RCGuidePanel RCGuidePanel;
	protected override void OnCreate()
	{
		Mask = GetElement<UIImage>("Mask");
		BoxBg = GetElement<UIImage>("Mask/BoxBg");
		BoxNum = GetElement<UIImage>("BoxNum");
		BoxNumText = GetElement<UIText>("BoxNum/Text");
		DEgg = GetElement<UIImage>("DEgg");
		RawEggPic = GetElement<UIRawImage>("Box");
		mBtnClose = GetElement<UIButton>("mBtnClose");
		mBtnClose.OnBindEventClick(OnButtonClick);
		ShowProp = GetElement<UIButton>("ShowProp");
		ShowProp.OnBindEventClick(OnButtonClick);
		isShowBox = false;
		// The templates are hidden so that only the AddElement clones appear.
		ShowPropItem = base.transform.FindChild("ShowProp/Image").gameObject;
		ShowPropItem.SetActive(false);
		ShowPropListItem=base.transform.FindChild("DEgg/Prop/Image").gameObject;
		ShowPropListItem.SetActive(false);
		Effect=(base.transform.Find("EUI_egg_effect2") as RectTransform).gameObject;
		RCGuidePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCGuidePanel>();
	}

	/// <summary>
	/// For each config slot, reads the probability column for the current map (Probability[MapNum -
	/// 1]), splits it on '|' and passes that slot's parsed value to GetProbability. Each slot that
	/// passes gets a hidden ShowPropItem, and its index is stored in GetOrNot at the same position.
	/// </summary>
	void initShowPropItem()
	{
		ShowPropList.Clear ();
		GetOrNot.Clear ();
		for(int i=0 ; i< ConfigDataT<RCEggData>.dataMap[ pd.eggTypeId ].getNum.Count ; i++)
		{
			if(pd.GetProbability(int.Parse(ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].Probability[pd.MapNum-1].Split('|')[i])))
			{
				ShowPropItem a = AddElement<ShowPropItem> (this.ShowPropItem , string.Format("Item1{0}",i));
				a.Hide();
				ShowPropList.Add(a);
				GetOrNot.Add(i);
			}
		}
		PropMainNum = GetOrNot.Count;
	}

	/// <summary>
	/// Always builds ten hidden rows, one per slot 0 to 9, so the config lists need at least ten
	/// entries. The final tap shows only the rows whose slot is in GetOrNot.
	/// </summary>
	void initShowlistPropItem()
	{
		PropList.Clear ();
		for (int i = 0; i < 10; i++) {
			PropItem a=AddElement<PropItem> (ShowPropListItem , string.Format("Item{0}",i));
			a.Hide();
			a.initPropItem(i);
			PropList.Add(a);
		}
	}

	/// <summary>
	/// Restarts the position and scale tweens of the current item. Setting ShowPropId lets
	/// ShowPropItem's Update draw slot GetOrNot[PropId].
	/// </summary>
	void propAnimation()
	{
		if (ShowPropList.Count > 0) {
			ShowPropList [PropId].Show ();
			ShowPropList [PropId].GetComponent<UGUI.UITweenPosition> ().enabled = true;
			ShowPropList [PropId].GetComponent<UGUI.UITweenPosition> ().ResetToBeginning ();
			ShowPropList [PropId].GetComponent<UGUI.UITweenScale> ().enabled = true;
			ShowPropList [PropId].GetComponent<UGUI.UITweenScale> ().ResetToBeginning ();
			ShowPropList [PropId].ShowPropId = GetOrNot[PropId];
		}
	}

	protected override void OnButtonClick(GameObject go)
	{
		if (go == ShowProp.gameObject) {
			SingletonNoMono<SystemCaller>.Instance.OnEvent("GetBoxPanel","剑匣开启Button","0");
			// CanAdd is only true from 1.5 seconds after OnShow until the egg is tapped, so early or
			// repeated taps do not start the hatch again.
			if (CanAdd) {
				CanAdd = false;
				if(!pd.pIsFinishGuide)RCGuidePanel.Hide();
				Effect.SetActive(true);
				aniEgg.SetTrigger("HatchTrigger");
				aniEgg.transform.GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(true);
				StartCoroutine (EggShow (ShowPetPanelTimer));
				SingletonNoMono<SystemCaller>.Instance.OnEvent("GetBoxPanel","GetPet","0");
			}
			if (CanShowProp)
			{
				SingletonNoMono<SystemCaller>.Instance.OnEvent("GetBoxPanel","GetProp","0");
				// With two rolled items, the taps run as follows: PropId 0 reveals and grants item
				// 0, PropId 1 hides item 0 and grants item 1, and PropId 2 equals the count, so it
				// shows the summary. The counter reads 2, 2, 1, then 0.
				if(PropId <= GetOrNot.Count && ShowPropList.Count>0)
				{
					if(PropId == 0)
					{
						propAnimation();
						// Slots of type 20036 are granted through BackClothid and GetUnLockCloth
						// rather than AddAll, looping getNum times. A cloth id of 23 calls
						// GetUnLockCloth(2101, 3) and records 23 in NewClothid. The id needs at
						// least two digits.
						if(ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].getType [GetOrNot [PropId]] == 20036)
						{
							for(int i=0 ; i< ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].getNum [GetOrNot [PropId]] ; i++)
							{
								if(pd.BackClothid() != 0)
								{
									pd.GetUnLockCloth ( int.Parse(pd.BackClothid().ToString()[0].ToString())*1000+101 , int.Parse(pd.BackClothid().ToString()[1].ToString()) );
									pd.NewClothid.Add(pd.BackClothid());
								}
							}
						}else
						{
							pd.AddAll (ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].getType [GetOrNot [PropId]], ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].getNum [GetOrNot [PropId]]);
						}
					}else if(PropId == GetOrNot.Count)
					{
						mBtnClose.Show();
						ShowPropList [PropId - 1].Hide ();
						
						for (int i = 0; i < GetOrNot.Count; i++) {
							// PropList is indexed by slot number, so only the rows for the rolled
							// slots appear.
							PropList[GetOrNot[i]].Show();
						}
						
						DEgg.Show();
						DEgg.GetComponent<UGUI.UITweenPosition> ().enabled = true;
						DEgg.GetComponent<UGUI.UITweenPosition> ().ResetToBeginning ();
						BoxNum.Hide ();
						PropMainNum--;
					}else
					{
						PropMainNum--;
						ShowPropList [PropId - 1].Hide ();
						propAnimation();
						if(ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].getType [GetOrNot [PropId]] == 20036)
						{
							for(int i=0 ; i< ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].getNum [GetOrNot [PropId]] ; i++)
							{
								int clothId = pd.BackClothid();
								if(clothId != 0)
								{
									if(pd.NewClothid.Count == 0 || clothId != 0)
									{
										pd.GetUnLockCloth ( int.Parse(clothId.ToString()[0].ToString())*1000+101 , int.Parse(clothId.ToString()[1].ToString()) );
										pd.NewClothid.Add(clothId);
									}
								}
							}
						}else
						{
							pd.AddAll (ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].getType [GetOrNot [PropId]], ConfigDataT<RCEggData>.dataMap[pd.eggTypeId].getNum [GetOrNot [PropId]]);
						}
					}
					// CanShowProp is still true here, so PropId advances on every reveal tap.
					if(CanShowProp)PropId++;
					RefleshUI();
				}
			}
			SEHAudioManager.Instance.StopAudio("button");
			SEHAudioManager.Instance.PlayAudio("ui_pop", false, true, AudioType.Sound);
		}else if(go == mBtnClose.gameObject){

			// The guard keeps RemoveAt from throwing when the queue is empty.
			if(pd.pEggList.Count > 0)
			{
				pd.pEggList.RemoveAt(0);
			}
			
			RCEggPanel a = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCEggPanel>();
			if(a!=null)
			{
				a.Show();
			}

			Hide();

		}

	}


	/// <summary>
	/// Frees the render unit. DisPlayRenderIdle then creates a new one on the next show.
	/// </summary>
	protected override void OnHide ()
	{
		base.OnHide ();
		RCMainPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>();
		panel.TipShow();
		if (mIdleUnitEgg != null)
		{
			mIdleUnitEgg.ReleaseSourse();
			mIdleUnitEgg = null;
		}
	}


	protected override void OnShow ()
	{
		base.OnShow ();
		// Cleared on every opening so that it holds only the cloth ids granted by this box.
		pd.NewClothid.Clear();
		mBtnClose.Hide ();
		if (!pd.pIsFinishGuide && RCGuidePanel != null)
		{
			RCGuidePanel.Hide ();
			RCGuidePanel.Show ();
			RCGuidePanel.GetBox ();
		}
		// Only egg type 3 rolls items and builds the reveal lists.
		if (pd.eggTypeId == 3)
		{
			initShowPropItem ();
			initShowlistPropItem ();
		}
		Mask.GetComponent<UGUI.UITweenPosition> ().ResetToBeginning ();
		Mask.GetComponent<UGUI.UITweenPosition> ().enabled = true;
		DEgg.Hide();
		PropId = 0;
		RefleshUI ();
		DisPlayRenderIdle ();
		// Both gates are closed on every show, and PropShow reopens the hatch tap 1.5 seconds
		// later.
		CanAdd=false;
		CanShowProp=false;
		StartCoroutine (PropShow (1.5f));
		Effect.SetActive (false);
		RawEggPic.Show ();
		BoxBg.Show ();
		BoxNum.Hide ();
	}

	void RefleshUI()
	{
		BoxNumText.SetText (PropMainNum.ToString ());
	}


	protected void Update()
	{
		if (!isShowBox) {
			ShowTimer+=Time.deltaTime;
			if(ShowTimer>=1)
			{
				isShowBox = true;
				ShowTimer=0;
			}
		}
	}

	/// <summary>
	/// Reuses the render unit and clears its previous model before loading "Egg_" plus the type.
	/// Type 2 loads "Egg_2", places it at EggPos[1] and turns it 180 degrees about Y.
	/// </summary>
	private void DisPlayRenderIdle()
	{
		if (mIdleUnitEgg == null)
		{
			mIdleUnitEgg = new RenderIdleUnit(RawEggPic);
		}
		mIdleUnitEgg.ClearIdles(-0.5f);
		mIdleUnitEgg.pRenderTexObj.pCameraOrthographicSize = mSmallOS;
		aniEgg = mIdleUnitEgg.AddEggIdle("Egg_" + pd.eggTypeId , mSmallPos);
		mIdleUnitEgg.pIdleTrans.localScale = eggScale;
		mIdleUnitEgg.pIdleTrans.localPosition = EggPos[pd.eggTypeId-1];
		mIdleUnitEgg.pIdleTrans.localEulerAngles = new Vector3 (0, 180, 0);
	}

	IEnumerator PropShow(float time)
	{
		// 执行等待   
		yield return new WaitForSeconds(time);
		CanAdd = true;
	}

	IEnumerator EggShow(float time)
	{
		// 执行等待   
		yield return new WaitForSeconds(time);

		if (pd.eggTypeId != 3) {

			// 增加技能
			pd.setPetSkill ();
			SEHGameData.Instance.pIspetPanel = true;
			RCPetShowPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetShowPanel>();
			if(panel!=null)
			{
				panel.Show();
			}
			Hide();
		}else
		{
			// After this the egg is hidden and the counter is visible, so the next tap takes the
			// CanShowProp path with PropId 0.
			CanShowProp = true;
			CanAdd=false;
			RawEggPic.Hide();
			BoxNum.Show();
			BoxBg.Hide();
		}
		// For a pet egg the queue head is removed here when CanReductEgg is set. An item egg is
		// removed by the close button.
		if(pd.eggTypeId != 3 && pd.pEggList.Count>0&&SEHGameData.Instance.CanReductEgg)
		{
			pd.pEggList.RemoveAt(0);
		}

	}

}
