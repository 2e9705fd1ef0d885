using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static RunSetup;

// Jobs of the shop and economy screens, from the main screen of a player past the guide: the
// shop's packs (ordered through billing), gift packs (sold and free), the mini shop (coins for
// diamonds, diamonds through billing), prop upgrades, the tip box and the pet upgrade's cost tip. Billing answers unpaid unless a test pays itself.
public class ShopTests
{
	const int COIN = 20004, DIAMOND = 20005;
	const string GIFT = "RCGiftPanel/Content/Gift/";
	const string MINI = "RCMiniShopPanel/BG/Scorll/Content/";
	const string UPINFO = "UpgradePanel/UpgradeInfo/";

	[Fact]
	public void Shop_UnpaidOrderGivesNothing_PaidOrderGivesThePackAndShowsIt()
	{
		Boot(null);
		Click("RCMainPanel/Common/Physical");
		RCShopPanel shop = Page<RCShopPanel>();
		Assert.True(shop.pIsShow);
		// coin packs 1..4 and diamond packs 5..9, made from the two templates
		for (int i = 1; i <= 9; i++)
		{
			Assert.True(Visible("RCShopPanel/New/" + (i <= 4 ? "Coin" : "Diamond") + "/Item" + i + "/BG"));
		}
		Assert.Equal("5000", Text("RCShopPanel/New/Coin/Item1/BG/CostrBg/Text"));

		// billing answers unpaid: nothing given, no reward shown, the shop stays open
		int coins = Pd.GetPropNum(COIN);
		Click("RCShopPanel/New/Coin/Item1/BG");
		Assert.Equal(coins, Pd.GetPropNum(COIN));
		Assert.False(Shown<RCGetPanel>());
		Assert.True(shop.pIsShow);

		// paid: the pack's diamonds are given, counted on the shop and shown on the reward screen
		Paid(delegate { Click("RCShopPanel/New/Diamond/Item5/BG"); });
		Assert.Equal(60, Pd.GetPropNum(DIAMOND));
		Assert.Equal("60", Text("RCShopPanel/UICoinDiamond/Diamond/Text"));
		Assert.True(Shown<RCGetPanel>());
		Assert.Equal("60", Text("RCGetPanel/Content/Item/ContextInfo0/Num"));
		Engine.RunSeconds(2f);
		Assert.False(Shown<RCGetPanel>());

		// closing hands the main screen's buttons back
		Click("RCShopPanel/mBtnClose");
		Assert.False(shop.pIsShow);
		Assert.False(SEHGameData.Instance.IsClickMainPanelBtn);
		Click("RCMainPanel/ADDEGG");
		Assert.True(shop.pIsShow);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NoviceGift_UnpaidKeepsTheOffer_PaidGivesThePackHidesTheButtonAndIsSaved()
	{
		const string BTN = "RCMainPanel/Common/FunBtns/LeftTopBtns/Common/BtnGift";
		Boot(null);
		Click(BTN);
		RCGiftPanel gift = Page<RCGiftPanel>();
		Assert.True(gift.pIsShow);
		Assert.Equal("gift_216", Sprite(GIFT + "Title/Image"));
		Assert.Equal("60", Text(GIFT + "PropList/propItem0/Text"));
		Assert.Equal("3", Text(GIFT + "PropList/propItem1/Text"));

		// unpaid: the offer stays, nothing is given; closing keeps the button on the main screen
		Click(GIFT + "Buy/BtnBuy");
		Assert.True(gift.pIsShow);
		Assert.Equal(0, Pd.GetPropNum(DIAMOND));
		Click(GIFT + "BtnClose");
		Assert.False(gift.pIsShow);
		Assert.False(Pd.IsNovie);
		Assert.True(Visible(BTN));

		// paid: the pack is given and shown, the offer is gone for good
		Click(BTN);
		Paid(delegate { Click(GIFT + "Buy/BtnBuy"); });
		Assert.False(gift.pIsShow);
		Assert.Equal(60, Pd.GetPropNum(DIAMOND));
		Assert.Equal(3, Pd.GetPropNum(20003));
		Assert.True(Shown<RCGetPanel>());
		Assert.True(Visible("RCGetPanel/Content/Item/ContextInfo1"));
		Assert.False(Visible(BTN));

		StartFromSave();
		Assert.True(Pd.IsNovie);
		Assert.Equal(60, Pd.GetPropNum(DIAMOND));
		Assert.False(Visible(BTN));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GiftChain_ClosingASoldPackOpensTheNext_FreePacksHaveNoCloseAndAreClaimedWithoutAnOrder()
	{
		Boot(null);
		RCGiftPanel gift = null;
		int coins = Pd.GetPropNum(COIN);
		Click("RCMainPanel/Common/testGift");
		foreach (int id in new int[] { 201, 202, 203, 204, 206, 210, 212 })
		{
			gift = Page<RCGiftPanel>();
			Assert.True(gift.pIsShow);
			Assert.Equal("gift_" + id, Sprite(GIFT + "Title/Image"));
			// a sold pack that is not a store product orders nothing, even when billing would pay
			if (id == 201)
			{
				Paid(delegate { Click(GIFT + "Buy/BtnBuy"); });
				Assert.Equal(coins, Pd.GetPropNum(COIN));
				Assert.True(gift.pIsShow);
			}
			Click(GIFT + "BtnClose");
		}

		// 214 and then 219 are free: no way out but claiming them, and billing (unpaid) is not asked
		Assert.Equal("gift_214", Sprite(GIFT + "Title/Image"));
		Assert.False(Visible(GIFT + "BtnClose"));
		Click(GIFT + "Buy/BtnBuy");
		Assert.Equal(coins + 500, Pd.GetPropNum(COIN));
		Assert.Equal(1, Pd.GetPropNum(20002));
		Assert.True(gift.pIsShow);
		Assert.Equal("gift_219", Sprite(GIFT + "Title/Image"));
		Click(GIFT + "Buy/BtnBuy");
		Assert.Equal(coins + 1300, Pd.GetPropNum(COIN));
		Assert.Equal(1, Pd.GetPropNum(20003));
		Assert.False(gift.pIsShow);
		Assert.False(Shown<RCGetPanel>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MiniShop_CoinsForDiamonds_NotEnoughShowsTheTipAndBuysNothing()
	{
		Boot(null);
		// opened for coins, as the home and role screens do when coins run short
		RCMiniShopPanel mini = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMiniShopPanel>(null);
		mini.SetGoodType(true);
		mini.Show();
		Engine.RunSeconds(0.5f);
		foreach (int id in new int[] { 23, 24, 25 }) Assert.True(Visible(MINI + "Item" + id));
		foreach (int id in new int[] { 13, 14, 15 }) Assert.False(Visible(MINI + "Item" + id));

		// 2000 coins cost 20 diamonds: with none, only the tip shows, for about a second
		int coins = Pd.GetPropNum(COIN);
		Click(MINI + "Item23/BtnBuy");
		Assert.Equal(coins, Pd.GetPropNum(COIN));
		Assert.True(Visible("RCMiniShopPanel/Tipimage"));
		Assert.False(Shown<RCGetPanel>());
		Engine.RunSeconds(1f);
		Assert.False(Visible("RCMiniShopPanel/Tipimage"));

		Pd.AddAll(DIAMOND, 30);
		Click(MINI + "Item23/BtnBuy");
		Assert.Equal(coins + 2000, Pd.GetPropNum(COIN));
		Assert.Equal(10, Pd.GetPropNum(DIAMOND));
		Assert.True(Shown<RCGetPanel>());
		Assert.False(Visible("RCMiniShopPanel/Tipimage"));

		// the purchase is saved
		StartFromSave();
		Assert.Equal(coins + 2000, Pd.GetPropNum(COIN));
		Assert.Equal(10, Pd.GetPropNum(DIAMOND));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MiniShop_MoneyGoodsAreOrderedFromBilling_UnpaidGivesNothing_PaidGivesTheGoodsOnce()
	{
		Boot(null);
		// role 3101 costs 300 diamonds: with none, its price opens the mini shop's money goods
		Click("RCMainPanel/Common/CommonBtn/BtnRight");
		Click("RCRolePanel/CommonBtn/BtnRight");
		Click("RCRolePanel/UIRoleInfo/CostContent/Cost");
		Assert.True(Shown<RCMiniShopPanel>());
		foreach (int id in new int[] { 13, 14, 15 }) Assert.True(Visible(MINI + "Item" + id));

		Click(MINI + "Item13/BtnBuy");
		Assert.Equal(0, Pd.GetPropNum(DIAMOND));
		Assert.False(Shown<RCGetPanel>());

		Paid(delegate { Click(MINI + "Item13/BtnBuy"); });
		Assert.Equal(60, Pd.GetPropNum(DIAMOND));
		Assert.True(Shown<RCGetPanel>());
		StartFromSave();
		Assert.Equal(60, Pd.GetPropNum(DIAMOND));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PetUpgrade_NotEnoughCoinsShowsTheCostTip_ItsButtonOpensTheShop()
	{
		RunSetup.Boot(delegate (RCPlayerData p)
		{
			// a pet with skills 1 and 2 (300 coins a level)
			p.PetidNum++;
			p.PetNum.Add(p.PetidNum + "|1");
			p.PetSkillId.Add("1|2");
			p.PetSkill.Add("0|0|0|0|0|0|0");
			p.PetMaxSkillBuf.Add("2|2|2|2|2|2|2");
			p.SPetSkillBuf.Add("0|0|0|0|0|0|0");
			p.CurPetid = p.PetidNum;
		});
		Engine.Exceptions.Clear();
		Click("RCMainPanel/Common/FunBtns/RightTopBtns/Common/BtnPet");
		Click("RCPetPanel/Mask/PetBg/pet/Viewport/Content/Item" + (Pd.PetNum.Count - 1) + "/Common/Btn");
		Assert.Equal(0, Pd.GetPropNum(COIN));
		Click("RCPetShowPanel/Information/InformationBg/PetSkill/Skill1/Skill1Button/Skill1Button");
		Assert.True(Shown<RCCostTipPanel>());
		Assert.Equal("300", Text("RCCostTipPanel/Commont/Bg/Text"));
		Assert.StartsWith("0|", Pd.PetSkill[Pd.PetNum.Count - 1]);

		Click("RCCostTipPanel/Commont/mBtnCost");
		Assert.False(Shown<RCCostTipPanel>());
		Assert.False(Shown<RCPetShowPanel>());
		Assert.True(Shown<RCShopPanel>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Upgrade_CostsCoinsPerLevel_NotEnoughChangesNothing_StopsAtMaxLevel()
	{
		const string HINT = "RCMainPanel/Common/FunBtns/RightTopBtns/Common/BtnUpgrade/RedPoint";
		Boot(null);
		Assert.False(Visible(HINT));
		Click("RCMainPanel/Common/FunBtns/RightTopBtns/Common/BtnUpgrade");
		Assert.True(Shown<UpgradePanel>());
		Click("UpgradePanel/Content/Constructor/PropContent/Prop20016/BtnClick");
		Assert.True(Visible("UpgradePanel/UpgradeInfo"));
		Assert.Equal("0", Text(UPINFO + "Level"));
		Assert.Equal("10", Text(UPINFO + "Time"));
		Assert.Equal("500", Text(UPINFO + "Cost"));

		// no coins: nothing happens
		Assert.Equal(0, Pd.GetPropNum(COIN));
		Click(UPINFO + "BtnUp");
		Assert.Equal("0", Text(UPINFO + "Level"));
		Assert.Equal(0, Pd.GetUpgradeBase(20016).pCurLevel);

		// 500 + 1000 + 2000 + 4000 + 8000 coins take it to the top level, where the button goes
		Pd.AddAll(COIN, 16000);
		Click(UPINFO + "BtnUp");
		Assert.Equal("1", Text(UPINFO + "Level"));
		Assert.Equal("12", Text(UPINFO + "Time"));
		Assert.Equal("1000", Text(UPINFO + "Cost"));
		Assert.Equal("等级：1", Text("UpgradePanel/Content/Constructor/PropContent/Prop20016/LevelImg/Level"));
		Assert.Equal(15500, Pd.GetPropNum(COIN));
		for (int i = 0; i < 4; i++) Click(UPINFO + "BtnUp");
		Assert.Equal("5", Text(UPINFO + "Level"));
		Assert.Equal(500, Pd.GetPropNum(COIN));
		Assert.False(Visible(UPINFO + "BtnUp"));
		Assert.Equal(string.Empty, Text(UPINFO + "Cost"));

		Click(UPINFO + "BtnClose");
		Click("UpgradePanel/BtnClose");
		Assert.False(Shown<UpgradePanel>());
		// back on the main screen, the upgrade button marks that another prop's level is affordable
		Assert.True(Visible(HINT));
		StartFromSave();
		Assert.Equal(5, Pd.GetUpgradeBase(20016).pCurLevel);
		Assert.Equal(500, Pd.GetPropNum(COIN));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Tip_ConfirmOnlyTipShowsItsTextAndConfirmClosesItAndFreesTheMainScreen()
	{
		Boot(null);
		// swipe to map 2, still locked, and start it
		Engine.Swipe(Vector2.left, Node("RCMainPanel/Common/FunBtns/UpBtns/Common/MapBtn").gameObject);
		Engine.RunSeconds(0.5f);
		Assert.Equal(2, Pd.MapId);
		Click("RCMainPanel/Common/FunBtns/RightTopBtns/Common/BtnStar");
		Assert.True(Shown<RCTipPanel>());
		Assert.Equal("当前小地图还未解锁哦~", Text("RCTipPanel/Content/BG/Text"));
		Assert.True(Visible("RCTipPanel/Content/Btns/BtnConfirm"));
		foreach (string b in new string[] { "BtnCancel", "Know", "BtnBuy", "BtnShop", "BtnTool" })
		{
			Assert.False(Visible("RCTipPanel/Content/Btns/" + b));
		}
		Assert.True(SEHGameData.Instance.IsClickMainPanelBtn);

		Click("RCTipPanel/Content/Btns/BtnConfirm");
		Assert.False(Shown<RCTipPanel>());
		Assert.False(SEHGameData.Instance.IsClickMainPanelBtn);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PreloadAfterARun_MakesTheGroupsPagesHidden()
	{
		Boot(null);
		SingletonNoMono<RCUILogic>.Instance.PreLoadUIAgain();
		Engine.RunSeconds(5f);
		GameState gs = GameStateManager.Instance.pCurrentGS;
		UIBoxBase[] pages = { gs.GetUIPage<RCGoldmemberPanel>(), gs.GetUIPage<RCGiftPanel>(), gs.GetUIPage<RCGetPanel>(),
			gs.GetUIPage<RCShopPanel>(), gs.GetUIPage<RCTipPanel>(), gs.GetUIPage<UpgradePanel>(), gs.GetUIPage<RCAllUppanel>(),
			gs.GetUIPage<RCCostTipPanel>() };
		foreach (UIBoxBase page in pages)
		{
			Assert.NotNull(page);
			Assert.False(page.pIsShow);
		}
		Assert.Empty(Engine.Exceptions);
	}

	static RCPlayerData Pd
	{
		get { return RCPlayerData.Instance; }
	}
}
