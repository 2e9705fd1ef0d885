/*
 * Shows one pet's details and lets the player make it the active pet, release it, or spend
 * currency to raise its HP, role-skill and two pet-skill levels. The pet on view is
 * SEHGameData.Instance.pPetId, a 1-based index into five parallel RCPlayerData lists (PetNum,
 * PetSkill, PetSkillId, PetMaxSkillBuf, SPetSkillBuf) whose entries are '|'-separated strings.
 * Every lookup splits these strings, so the lists must stay aligned and pPetId must stay in range
 * while the panel is up. OnCreate binds widgets once. OnShow builds the level rows, sets button
 * states, computes the quality score and renders the pet model, and Update refreshes currency and
 * cost labels every frame. Each upgrade click calls UpGrandPetSkill, rebuilds that row and swaps
 * the button for a max-level image once MaxLevel reports the cap, while releasing removes the pet
 * from all five lists and hands control back to RCPetPanel.
 */
using System;
using System.Collections.Generic;
using UGUI;
using UnityEngine;

public class RCPetShowPanel : UIBoxBase
{
	private const float mBigOS = 1.93f;

	/// <summary>
	/// Orthographic size given to the render camera each time the pet model is displayed.
	/// </summary>
	private const float mSmallOS = 1.72f;

	private UIImage Top;

	private UIImage Mask;

	private UIImage SkillBtnImg;

	private UIImage HpBtnImg;

	private UIImage Skill1ButtonImg;

	private UIImage Skill2ButtonImg;

	private UIImage ChoosePetBtnImg;

	private UIImage GiveupPetBtnImg;

	private UICoinDiamond mUICoinDiamond;

	private UIButton mBtnClose;

	private UIRawImage PetRawImage;

	/// <summary>
	/// Renders the pet model into PetRawImage. It is created lazily in DisPlayRenderIdle and
	/// released and nulled in OnHide, so the first show after a hide builds a new one.
	/// </summary>
	private RenderIdleUnit mIdleUnitPet;

	private UIImage PetName;

	private UIImage PetNameBg;

	private GameObject PetScoreItem;

	private GameObject HpItem;

	private GameObject PetSkillItem;

	private GameObject PetSkill1LevelItem;

	private GameObject PetSkill2LevelItem;

	private UIButton ChoosePetBtn;

	private UIGrayImage ChoosePetImg;

	private UIImage ChooseImg;

	private UIButton GiveupPetBtn;

	private UIGrayImage GiveImg;

	private UIGrayImage GiveText;

	private UIButton TipCertainBtn;

	private UIButton TipCancelBtn;

	private UIImage GiveUpTip;

	private UIButton HpUpGrandBtn;

	private UIText HpNum;

	private UIImage HpCostImg;

	private UIButton RoleSkillUpGrandBtn;

	private UIText RoleSkillUpGrandNum;

	private UIImage RoleSkillUpCostImg;

	private UIButton PetSkill1UpGrandBtn;

	private UIText PetSkill1UpGrandNum;

	private UIImage PetSkill1UpGrandImg;

	private UIImage PetSkill1Img;

	private UIButton PetSkill2UpGrandBtn;

	private UIText PetSkill2UpGrandNum;

	private UIImage PetSkill2UpGrandImg;

	private UIImage PetSkill2Img;

	private UIImage PetSkill1Name;

	private UIImage PetSkill2Name;

	private UIImage HpMaxLevelImg;

	private UIImage RoleSkillMaxLevelImg;

	private UIImage Skill1MaxLevelImg;

	private UIImage Skill2MaxLevelImg;

	private Animator aniPet;

	private float aniTimer;

	private UIText QualityNum;

	/// <summary>
	/// Used as local Euler angles, not a position: it turns the pet model 180 degrees about Y.
	/// </summary>
	private Vector3 petPOS = new Vector3(0f, 180f, 0f);

	/// <summary>
	/// Read once when the panel object is constructed; every read and write of pet data in this
	/// class goes through this instance.
	/// </summary>
	private RCPlayerData pd = RCPlayerData.Instance;

	private Vector3 roleScale = new Vector3(1.5f, 1.5f, 1f);

	private Vector3 mBigPos = new Vector3(0f, -1.13f, 0f);

	/// <summary>
	/// Model position passed to AddPetIdle together with mSmallOS as the camera size.
	/// </summary>
	private Vector3 mSmallPos = new Vector3(0f, -1.17f, 0f);

	private UIButton CoinPuls;

	private UIButton DiamondPuls;

	/// <summary>
	/// Binds every widget by its hierarchy path and routes each clickable one to OnButtonClick,
	/// which tells them apart by GameObject.
	/// </summary>
	protected override void OnCreate()
	{
		Top = GetElement<UIImage>("Top");
		Mask = GetElement<UIImage>("Mask");
		HpBtnImg = GetElement<UIImage>("Information/UpGrand/HpButton");
		SkillBtnImg = GetElement<UIImage>("Information/UpGrand/SkillButton");
		Skill1ButtonImg = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill1/Skill1Button");
		Skill2ButtonImg = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill2/Skill2Button");
		ChoosePetBtnImg = GetElement<UIImage>("ChoosePetBtn");
		GiveupPetBtnImg = GetElement<UIImage>("GiveupPetBtn");
		QualityNum = GetElement<UIText>("Top/Quality/QualityText");
		HpMaxLevelImg = GetElement<UIImage>("Information/UpGrand/HpButton/HpMaxLevelImg");
		RoleSkillMaxLevelImg = GetElement<UIImage>("Information/UpGrand/SkillButton/RoleSkillMaxLevel");
		Skill1MaxLevelImg = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill1/Skill1Button/Skill1MaxLevel");
		Skill2MaxLevelImg = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill2/Skill2Button/Skill2MaxLevel");
		TipCertainBtn = GetElement<UIButton>("GiveUpPet/Certain");
		TipCertainBtn.OnBindEventClick(OnButtonClick);
		TipCancelBtn = GetElement<UIButton>("GiveUpPet/Cancel");
		TipCancelBtn.OnBindEventClick(OnButtonClick);
		GiveUpTip = GetElement<UIImage>("GiveUpPet");
		GiveImg = GetElement<UIGrayImage>("GiveupPetBtn/GiveupPetBtn");
		GiveText = GetElement<UIGrayImage>("GiveupPetBtn/GiveupPetBtn/Image");
		HpUpGrandBtn = GetElement<UIButton>("Information/UpGrand/HpButton/HpButton");
		HpUpGrandBtn.OnBindEventClick(OnButtonClick);
		HpNum = GetElement<UIText>("Information/UpGrand/HpButton/HpButton/Text");
		HpCostImg = GetElement<UIImage>("Information/UpGrand/HpButton/HpButton/prop");
		RoleSkillUpGrandBtn = GetElement<UIButton>("Information/UpGrand/SkillButton/SkillButton");
		RoleSkillUpGrandBtn.OnBindEventClick(OnButtonClick);
		RoleSkillUpGrandNum = GetElement<UIText>("Information/UpGrand/SkillButton/SkillButton/Text");
		RoleSkillUpCostImg = GetElement<UIImage>("Information/UpGrand/SkillButton/SkillButton/prop");
		PetSkill1UpGrandBtn = GetElement<UIButton>("Information/InformationBg/PetSkill/Skill1/Skill1Button/Skill1Button");
		PetSkill1UpGrandBtn.OnBindEventClick(OnButtonClick);
		PetSkill1UpGrandNum = GetElement<UIText>("Information/InformationBg/PetSkill/Skill1/Skill1Button/Skill1Button/Text");
		PetSkill1Name = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill1/Name");
		PetSkill1UpGrandImg = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill1/Skill1Button/Skill1Button/prop");
		PetSkill1Img = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill1/Skill1Pic");
		PetSkill2UpGrandBtn = GetElement<UIButton>("Information/InformationBg/PetSkill/Skill2/Skill2Button/Skill2Button");
		PetSkill2UpGrandBtn.OnBindEventClick(OnButtonClick);
		PetSkill2UpGrandNum = GetElement<UIText>("Information/InformationBg/PetSkill/Skill2/Skill2Button/Skill2Button/Text");
		PetSkill2UpGrandImg = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill2/Skill2Button/Skill2Button/prop");
		PetSkill2Name = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill2/Name");
		PetSkill2Img = GetElement<UIImage>("Information/InformationBg/PetSkill/Skill2/Skill2Pic");
		// Transform.FindChild returns null for a path that does not exist, so .gameObject would
		// throw here. These row templates are hidden at once and later passed to AddElement as the
		// parent for each level item.
		PetScoreItem = transform.FindChild("Information/InformationBg/Score/starBg").gameObject;
		PetScoreItem.gameObject.SetActive(false);
		HpItem = transform.FindChild("Information/InformationBg/HP/HPbg").gameObject;
		HpItem.gameObject.SetActive(false);
		PetSkillItem = transform.FindChild("Information/InformationBg/SKILL/SkillBg").gameObject;
		PetSkillItem.gameObject.SetActive(false);
		PetSkill1LevelItem = transform.FindChild("Information/InformationBg/PetSkill/Skill1/SkillLevel/skillBg").gameObject;
		PetSkill1LevelItem.gameObject.SetActive(false);
		PetSkill2LevelItem = transform.FindChild("Information/InformationBg/PetSkill/Skill2/SkillLevel/skillBg").gameObject;
		PetSkill2LevelItem.gameObject.SetActive(false);
		PetName = GetElement<UIImage>("Information/Bg/nameBg/Name");
		PetNameBg = GetElement<UIImage>("Information/Bg/nameBg");
		PetRawImage = GetElement<UIRawImage>("PetRawImage");
		mUICoinDiamond = GetElement<UICoinDiamond>("Top/UICoinDiamond");
		mBtnClose = GetElement<UIButton>("Top/CloseBtn");
		mBtnClose.OnBindEventClick(OnButtonClick);
		ChoosePetBtn = GetElement<UIButton>("ChoosePetBtn/ChoosePetBtn");
		ChoosePetBtn.OnBindEventClick(OnButtonClick);
		ChoosePetImg = GetElement<UIGrayImage>("ChoosePetBtn/ChoosePetBtn");
		ChooseImg = GetElement<UIImage>("ChoosePetBtn/ChoosePetBtn/Image");
		GiveupPetBtn = GetElement<UIButton>("GiveupPetBtn/GiveupPetBtn");
		GiveupPetBtn.OnBindEventClick(OnButtonClick);
		CoinPuls = GetElement<UIButton>("Top/UICoinDiamond/Coinpuls");
		CoinPuls.OnBindEventClick(OnButtonClick);
		DiamondPuls = GetElement<UIButton>("Top/UICoinDiamond/Diamondpuls");
		DiamondPuls.OnBindEventClick(OnButtonClick);
	}

	/// <summary>
	/// One handler for all bound buttons; each branch compares the clicked object with a widget's
	/// GameObject and the first match wins.
	/// </summary>
	protected override void OnButtonClick(GameObject go)
	{
		if (go == mBtnClose.gameObject)
		{
			Hide();
		}
		else if (go == ChoosePetBtn.gameObject)
		{
			// Makes the pet on view the active one, then applies the same selected look OnShow
			// uses when CurPetid equals pPetId: chosen-state sprite and a gray release button.
			pd.CurPetid = SEHGameData.Instance.pPetId;
			ChooseImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "cwsx_27")));
			ChoosePetImg.SetContentPath("LiquO");
			GiveImg.SetToGray();
			GiveText.SetToGray();
			// Field 1 of the PetNum entry is the PetData key, e.g. an entry whose second field is
			// 12 reads dataMap[12]; its ModeName picks the model the pet manager activates.
			SingletonNoMono<RCUILogic>.Instance.GetPetManager().ActiveSpecificModel(ConfigDataT<PetData>.dataMap[int.Parse(pd.PetNum[pd.CurPetid - 1].Split('|')[1])].ModeName);
		}
		else if (go == GiveupPetBtn.gameObject)
		{
			// The active pet gets no confirmation tip; the name background is hidden either way,
			// and Cancel or Confirm show it again.
			if (pd.CurPetid != SEHGameData.Instance.pPetId)
			{
				GiveUpTip.Show();
			}
			PetNameBg.Hide();
			SingletonNoMono<SystemCaller>.Instance.OnEvent("PetShowPanel", "GiveUp", "0");
		}
		else if (go == HpUpGrandBtn.gameObject)
		{
			// HP is slot 7 and the role skill slot 6 of the PetSkill and PetMaxSkillBuf strings
			// (indices 6 and 5); the cost type comes from the PetUpGrandData entry with the same
			// number.
			pd.UpGrandPetSkill(SEHGameData.Instance.pPetId, 7, 1, ConfigDataT<PetUpGrandData>.dataMap[7].CostType);
			// The row is rebuilt after the upgrade so it reflects the new level before MaxLevel
			// decides between button and max-level image.
			initHp();
			if (MaxLevel(7))
			{
				HpUpGrandBtn.Hide();
				HpMaxLevelImg.Show();
			}
			else
			{
				HpUpGrandBtn.Show();
				HpMaxLevelImg.Hide();
			}
			SingletonNoMono<SystemCaller>.Instance.OnEvent("PetShowPanel", "HP", "0");
		}
		else if (go == RoleSkillUpGrandBtn.gameObject)
		{
			pd.UpGrandPetSkill(SEHGameData.Instance.pPetId, 6, 1, ConfigDataT<PetUpGrandData>.dataMap[6].CostType);
			initRoleSkill();
			if (MaxLevel(6))
			{
				RoleSkillUpGrandBtn.Hide();
				RoleSkillMaxLevelImg.Show();
			}
			else
			{
				RoleSkillUpGrandBtn.Show();
				RoleSkillMaxLevelImg.Hide();
			}
			SingletonNoMono<SystemCaller>.Instance.OnEvent("PetShowPanel", "RoleSkill", "0");
		}
		else if (go == PetSkill1UpGrandBtn.gameObject)
		{
			// Pet skills use their id from PetSkillId both as the PetUpGrandData key and as the
			// 1-based slot MaxLevel checks; e.g. an entry "3|4" makes skill 1 key 3, read at
			// string index 2.
			pd.UpGrandPetSkill(SEHGameData.Instance.pPetId, 1, 0, ConfigDataT<PetUpGrandData>.dataMap[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])].CostType);
			initPetSkill1();
			if (MaxLevel(int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])))
			{
				PetSkill1UpGrandBtn.Hide();
				Skill1MaxLevelImg.Show();
			}
			else
			{
				PetSkill1UpGrandBtn.Show();
				Skill1MaxLevelImg.Hide();
			}
			SingletonNoMono<SystemCaller>.Instance.OnEvent("PetShowPanel", "PetSkill1", "0");
		}
		else if (go == PetSkill2UpGrandBtn.gameObject)
		{
			// Same steps as skill 1, using the second PetSkillId field.
			pd.UpGrandPetSkill(SEHGameData.Instance.pPetId, 2, 0, ConfigDataT<PetUpGrandData>.dataMap[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])].CostType);
			initPetSkill2();
			if (MaxLevel(int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])))
			{
				PetSkill2UpGrandBtn.Hide();
				Skill2MaxLevelImg.Show();
			}
			else
			{
				PetSkill2UpGrandBtn.Show();
				Skill2MaxLevelImg.Hide();
			}
			SingletonNoMono<SystemCaller>.Instance.OnEvent("PetShowPanel", "PetSkill2", "0");
		}
		else if (go == TipCertainBtn.gameObject)
		{
			GiveUpTip.Hide();
			// The item is added to player data here; the get panel receives the same id and count
			// in a dictionary.
			pd.AddAll(20037, 3);
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			dictionary.Add(20037, 3);
			ShowRCGetPanel showRCGetPanel = new ShowRCGetPanel();
			showRCGetPanel.Init(dictionary, string.Empty, "Title", null, null);
			// All five lists are cut at the same index so they stay aligned for every later pPetId
			// - 1 lookup.
			pd.PetNum.RemoveAt(SEHGameData.Instance.pPetId - 1);
			pd.PetSkill.RemoveAt(SEHGameData.Instance.pPetId - 1);
			pd.PetSkillId.RemoveAt(SEHGameData.Instance.pPetId - 1);
			pd.PetMaxSkillBuf.RemoveAt(SEHGameData.Instance.pPetId - 1);
			pd.SPetSkillBuf.RemoveAt(SEHGameData.Instance.pPetId - 1);
			// The pet list page is fetched now so its item list can be checked against the
			// shortened PetNum below.
			RCPetPanel rCPetPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetPanel>(null, null);
			// The old pPetId may now be past the end of the shortened lists. Both ids are reset to
			// the first pet so that later lookups at pPetId - 1 stay in range.
			// The active pet moves down one place when a pet before it is released.
			if (pd.CurPetid > SEHGameData.Instance.pPetId)
			{
				pd.CurPetid--;
			}
			// These resets come after the CurPetid check above, because that check needs the index
			// of the released pet.
			SEHGameData.Instance.NextPetId = 1;
			SEHGameData.Instance.pPetId = 1;
			// Lowered by one to match the single entry removed from each list.
			pd.PetidNum--;
			// PetNum.Count has already dropped by one, so this index is the slot that the last pet
			// occupied before removal. That now-empty slot is the one hidden.
			// The list holds the items of its last show only, which can be fewer (none before the
			// first show, or a pet hatched since).
			if (pd.PetNum.Count < rCPetPanel.pet.Count)
			{
				rCPetPanel.pet[pd.PetNum.Count].Hide();
			}
			// Shown after all data changes; this panel then hides, and its OnHide frees the pet
			// render.
			RCPetPanel rCPetPanel2 = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetPanel>(null, null);
			rCPetPanel2.Show();
			PetNameBg.Show();
			Hide();
		}
		else if (go == TipCancelBtn.gameObject)
		{
			GiveUpTip.Hide();
			PetNameBg.Show();
		}
		else if (go == CoinPuls.gameObject || go == DiamondPuls.gameObject)
		{
			// Both the coin and diamond plus buttons open the same shop page.
			RCShopPanel rCShopPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCShopPanel>(null, null);
			rCShopPanel.Show();
		}
	}

	/// <summary>
	/// Runs every frame while active, so currency and cost labels follow purchases and upgrades. It
	/// reads pPetId - 1 each time, so pPetId must stay between 1 and the list length.
	/// </summary>
	private void Update()
	{
		mUICoinDiamond.UpdatePlayerInfo(pd);
		RefalshUI();
	}

	/// <summary>
	/// Frees the render unit so the next OnShow builds a new one. When pIspetPanel is set,
	/// RCPetPanel is shown again with the first tweener on its Mask enabled and rewound, and the
	/// flag is cleared so this happens once per setting.
	/// </summary>
	protected override void OnHide()
	{
		base.OnHide();
		if (mIdleUnitPet != null)
		{
			mIdleUnitPet.ReleaseSourse();
			mIdleUnitPet = null;
		}
		SEHGameData.Instance.IsClickMainPanelBtn = false;
		if (SEHGameData.Instance.pIspetPanel)
		{
			RCPetPanel rCPetPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCPetPanel>(null, null);
			if (rCPetPanel != null)
			{
				rCPetPanel.Mask.GetComponents<UITweenerBase>()[0].enabled = true;
				rCPetPanel.Mask.GetComponents<UITweenerBase>()[0].ResetToBeginning();
				rCPetPanel.Show();
			}
			SEHGameData.Instance.pIspetPanel = false;
		}
	}

	/// <summary>
	/// Builds the render unit on first use, then adds the model of the pet on view using PetNum
	/// field 1 as the PetData key, as in the choose branch.
	/// </summary>
	private void DisPlayRenderIdle()
	{
		if (mIdleUnitPet == null)
		{
			mIdleUnitPet = new RenderIdleUnit(PetRawImage);
		}
		mIdleUnitPet.ClearIdles(-0.5f);
		mIdleUnitPet.pRenderTexObj.pCameraOrthographicSize = mSmallOS;
		aniPet = mIdleUnitPet.AddPetIdle(ConfigDataT<PetData>.dataMap[int.Parse(pd.PetNum[SEHGameData.Instance.pPetId - 1].Split('|')[1])].ModeName, mSmallPos);
		// Rotation and scale are set on pIdleTrans after the model is added.
		mIdleUnitPet.pIdleTrans.localEulerAngles = petPOS;
		mIdleUnitPet.pIdleTrans.localScale = roleScale;
		// AddPetIdle can return null; the show trigger fires only when an Animator came back.
		if (aniPet != null)
		{
			aniPet.SetTrigger("PetShowTrigger");
		}
	}

	/// <summary>
	/// Called once from OnShow and then every frame from Update, reloading the name, skill-name and
	/// cost-type sprites each time. Pet-skill cost labels read owned/needed: owned is GetPropNum
	/// for the cost type, shortened by ChangeCost, and needed is UpGrandCost at the current level.
	/// </summary>
	private void RefalshUI()
	{
		PetName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "ncwsx_" + pd.PetNum[SEHGameData.Instance.pPetId - 1].Split('|')[1])));
		PetSkill1Name.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "cwsx_" + pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])));
		PetSkill2Name.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "cwsx_" + pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])));
		HpCostImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCSignPanel/{0}", ConfigDataT<PetUpGrandData>.dataMap[7].CostType)));
		RoleSkillUpCostImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCSignPanel/{0}", ConfigDataT<PetUpGrandData>.dataMap[6].CostType)));
		PetSkill1UpGrandImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCSignPanel/{0}", ConfigDataT<PetUpGrandData>.dataMap[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])].CostType)));
		PetSkill2UpGrandImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCSignPanel/{0}", ConfigDataT<PetUpGrandData>.dataMap[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])].CostType)));
		// Labels are set only below the cap; at max level a label keeps its last text while its
		// button is hidden by the click handler or OnShow.
		if (!MaxLevel(int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])))
		{
			// Example: skill id 4 reads PetSkill field 3 as the level; with level 2 and 25000
			// owned the label becomes "2万/" followed by UpGrandCost[2].
			PetSkill2UpGrandNum.SetText(ChangeCost(pd.GetPropNum(ConfigDataT<PetUpGrandData>.dataMap[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])].CostType)) + "/" + ConfigDataT<PetUpGrandData>.dataMap[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])].UpGrandCost[int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId - 1].Split('|')[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1]) - 1])]);
		}
		if (!MaxLevel(int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])))
		{
			PetSkill1UpGrandNum.SetText(ChangeCost(pd.GetPropNum(ConfigDataT<PetUpGrandData>.dataMap[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])].CostType)) + "/" + ConfigDataT<PetUpGrandData>.dataMap[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])].UpGrandCost[int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId - 1].Split('|')[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0]) - 1])]);
		}
		if (!MaxLevel(6))
		{
			// Role skill and HP show just the cost, indexed by the level in PetSkill fields 5 and
			// 6, the same slots MaxLevel(6) and MaxLevel(7) check.
			RoleSkillUpGrandNum.SetText(ConfigDataT<PetUpGrandData>.dataMap[6].UpGrandCost[int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId - 1].Split('|')[5])].ToString());
		}
		if (!MaxLevel(7))
		{
			HpNum.SetText(ConfigDataT<PetUpGrandData>.dataMap[7].UpGrandCost[int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId - 1].Split('|')[6])].ToString());
		}
	}

	/// <summary>
	/// Counts of 10000 or more are shown in units of 10000 with integer division, so 25000 gives
	/// "2万" and 9999 stays "9999".
	/// </summary>
	private string ChangeCost(int num)
	{
		string result;
		if (num >= 10000)
		{
			result = (num / 10000).ToString() + "万";
		}
		else
		{
			result = num.ToString();
		}
		return result;
	}

	/// <summary>
	/// Skillid is a 1-based slot into the current pet's PetSkill (level) and PetMaxSkillBuf (cap)
	/// strings. Reaching the cap counts as max, e.g. level "3" with cap "3" returns true, and so
	/// does any level above the cap.
	/// </summary>
	private bool MaxLevel(int Skillid)
	{
		bool result;
		if (int.Parse(pd.PetSkill[SEHGameData.Instance.pPetId - 1].Split('|')[Skillid - 1]) >= int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId - 1].Split('|')[Skillid - 1]))
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Builds the level rows before RefalshUI, then sets choose/release art, upgrade buttons and
	/// skill icons, computes quality, restarts the entrance tweens and finally renders the pet
	/// model.
	/// </summary>
	protected override void OnShow()
	{
		base.OnShow();
		initScore();
		initHp();
		initRoleSkill();
		initPetSkill1();
		initPetSkill2();
		RefalshUI();
		// Active pet: chosen-state art and gray release button; any other pet: normal art with the
		// release button in color.
		if (pd.CurPetid == SEHGameData.Instance.pPetId)
		{
			ChooseImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "cwsx_27")));
			ChoosePetImg.SetContentPath("LiquO");
			GiveImg.SetToGray();
			GiveText.SetToGray();
		}
		else
		{
			ChoosePetImg.SetContentPath("LiquY");
			GiveText.SetToColor();
			GiveImg.SetToColor();
			ChooseImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCPetPanel/{0}", "cwsx_24")));
		}
		if (MaxLevel(7))
		{
			HpUpGrandBtn.Hide();
			HpMaxLevelImg.Show();
		}
		else
		{
			HpUpGrandBtn.Show();
			HpMaxLevelImg.Hide();
		}
		if (MaxLevel(6))
		{
			RoleSkillUpGrandBtn.Hide();
			RoleSkillMaxLevelImg.Show();
		}
		else
		{
			RoleSkillUpGrandBtn.Show();
			RoleSkillMaxLevelImg.Hide();
		}
		if (MaxLevel(int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])))
		{
			PetSkill1UpGrandBtn.Hide();
			Skill1MaxLevelImg.Show();
		}
		else
		{
			PetSkill1UpGrandBtn.Show();
			Skill1MaxLevelImg.Hide();
		}
		if (MaxLevel(int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])))
		{
			PetSkill2UpGrandBtn.Hide();
			Skill2MaxLevelImg.Show();
		}
		else
		{
			PetSkill2UpGrandBtn.Show();
			Skill2MaxLevelImg.Hide();
		}
		PetSkill1Img.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "Skill_" + pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0])));
		PetSkill2Img.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "Skill_" + pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1])));
		// Quality = cap at PetMaxSkillBuf field 5 × 150 + field 6 × 50 + each pet skill's cap × 25
		// + SPetSkillBuf field 5. Example: caps 3 and 4, skill caps 2 and 5, extra 10 give 450 +
		// 200 + 50 + 125 + 10 = 835.
		QualityNum.SetText((int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId - 1].Split('|')[5]) * 150 + int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId - 1].Split('|')[6]) * 50 + int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId - 1].Split('|')[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[1]) - 1]) * 25 + int.Parse(pd.PetMaxSkillBuf[SEHGameData.Instance.pPetId - 1].Split('|')[int.Parse(pd.PetSkillId[SEHGameData.Instance.pPetId - 1].Split('|')[0]) - 1]) * 25 + int.Parse(pd.SPetSkillBuf[SEHGameData.Instance.pPetId - 1].Split('|')[5])).ToString());
		// Each tween is enabled and rewound so the entrance plays again on every show.
		Top.GetComponent<UITweenerBase>().enabled = true;
		Top.GetComponent<UITweenerBase>().ResetToBeginning();
		PetRawImage.GetComponent<UITweenerBase>().enabled = true;
		PetRawImage.GetComponent<UITweenerBase>().ResetToBeginning();
		Mask.GetComponent<UITweenerBase>().enabled = true;
		Mask.GetComponent<UITweenerBase>().ResetToBeginning();
		HpBtnImg.GetComponent<UITweenerBase>().enabled = true;
		HpBtnImg.GetComponent<UITweenerBase>().ResetToBeginning();
		SkillBtnImg.GetComponent<UITweenerBase>().enabled = true;
		SkillBtnImg.GetComponent<UITweenerBase>().ResetToBeginning();
		Skill1ButtonImg.GetComponent<UITweenerBase>().enabled = true;
		Skill1ButtonImg.GetComponent<UITweenerBase>().ResetToBeginning();
		Skill2ButtonImg.GetComponent<UITweenerBase>().enabled = true;
		Skill2ButtonImg.GetComponent<UITweenerBase>().ResetToBeginning();
		ChoosePetBtnImg.GetComponent<UITweenerBase>().enabled = true;
		ChoosePetBtnImg.GetComponent<UITweenerBase>().ResetToBeginning();
		GiveupPetBtnImg.GetComponent<UITweenerBase>().enabled = true;
		GiveupPetBtnImg.GetComponent<UITweenerBase>().ResetToBeginning();
		// The model goes last so the render uses the pet chosen by pPetId at show time.
		DisPlayRenderIdle();
	}

	/// <summary>
	/// Always requests eight score items named ScoreItem0 to ScoreItem7 under the score template,
	/// each initialised with its index.
	/// </summary>
	private void initScore()
	{
		for (int i = 0; i < 8; i++)
		{
			ScoreItem scoreItem = null;
			scoreItem = AddElement<ScoreItem>(PetScoreItem, string.Format("ScoreItem{0}", i));
			scoreItem.Show();
			scoreItem.initScore(i);
		}
	}

	/// <summary>
	/// Ten HP items, each initialised with its index; also called after every HP upgrade click.
	/// </summary>
	private void initHp()
	{
		for (int i = 0; i < 10; i++)
		{
			PetHpItem petHpItem = null;
			petHpItem = AddElement<PetHpItem>(HpItem, string.Format("HpItem{0}", i));
			petHpItem.initHpItem(i);
			petHpItem.Show();
		}
	}

	/// <summary>
	/// Twenty role-skill items, rebuilt after each role-skill upgrade click.
	/// </summary>
	private void initRoleSkill()
	{
		for (int i = 0; i < 20; i++)
		{
			PetRoleSkillItem petRoleSkillItem = null;
			petRoleSkillItem = AddElement<PetRoleSkillItem>(PetSkillItem, string.Format("SkillItem{0}", i));
			petRoleSkillItem.Show();
			petRoleSkillItem.initSkillItem(i);
		}
	}

	/// <summary>
	/// Twenty items for the first pet skill, rebuilt after each upgrade of that skill.
	/// </summary>
	private void initPetSkill1()
	{
		for (int i = 0; i < 20; i++)
		{
			PetSkill1Item petSkill1Item = null;
			petSkill1Item = AddElement<PetSkill1Item>(PetSkill1LevelItem, string.Format("PetSkill1Item{0}", i));
			petSkill1Item.Show();
			petSkill1Item.initPetSkill1Item(i);
		}
	}

	/// <summary>
	/// Twenty items for the second pet skill, rebuilt after each upgrade of that skill.
	/// </summary>
	private void initPetSkill2()
	{
		for (int i = 0; i < 20; i++)
		{
			PetSkill2Item petSkill2Item = null;
			petSkill2Item = AddElement<PetSkill2Item>(PetSkill2LevelItem, string.Format("PetSkill2Item{0}", i));
			petSkill2Item.Show();
			petSkill2Item.initPetSkill2Item(i);
		}
	}
}
