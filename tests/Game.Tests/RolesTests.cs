using UnityEngine;
using Xunit;
using static RunSetup;

// Roles, outfits, pets and eggs, played from the main screen: the wardrobe (RCToolPanel), the role
// choice (RCRoleChangePanel), a locked role bought with coins (RCRolePanel, RCGetRolePanel), the
// role upgrade (RCUpRolePanel), the pet list and pet screen (RCPetPanel, RCPetShowPanel), eggs and
// hatching (RCEggPanel, RCGetBoxPanel).
public class RolesTests
{
	const string RightTop = "RCMainPanel/Common/FunBtns/RightTopBtns/Common/";

	[Fact]
	public void Wardrobe_BuyOutfitWearsIt_NotEnoughCoinsOrLockedRoleBuysNothing()
	{
		RunSetup.Boot(delegate (RCPlayerData p) { p.AddAll(20004, 5000); });
		RCPlayerData pd = RCPlayerData.Instance;

		// the tool button opens the wardrobe on the hero's role
		Click(RightTop + "Tool");
		RCToolPanel tool = Page<RCToolPanel>();
		Assert.True(tool.pIsShow);
		Assert.Equal(1, tool.Roleid);

		// slot 4 (boots, 8000 coins): tried on, too dear
		Click("RCToolPanel/Mask/Cloth/ClothItem/Item14/Btn");
		Assert.True(tool.mBtnBuy.pIsShow);
		Assert.Equal("8000", Text("RCToolPanel/Mask/BuyBtn/Num"));
		Click("RCToolPanel/Mask/BuyBtn");
		Assert.Equal(5000, pd.GetPropNum(20004));
		Assert.Equal("0|0|0|0|0|0|0|0|0", pd.ClothUnLockList[0]);

		// slot 2 (suit, 4000 coins): the preview wears it, buying unlocks and wears it
		Click("RCToolPanel/Mask/Cloth/ClothItem/Item12/Btn");
		Assert.Equal("zzxskin_2body_Suit1101", tool.pModelList[0].pTransform.GetComponent<SkinChange>().pEquipsSkin.pBody_2);
		Assert.Equal("Cloth 12", Text("RCToolPanel/Mask/RoleName/Text"));
		Click("RCToolPanel/Mask/BuyBtn");
		Assert.Equal(1000, pd.GetPropNum(20004));
		Assert.Equal("0|0|1|0|0|0|0|0|0", pd.ClothUnLockList[0]);
		Assert.Equal("1101||zzxskin_2body_Suit1101||", pd.ClothList[0]);
		Assert.False(tool.mBtnBuy.pIsShow);

		// closing puts the outfit on the hero of the main screen
		Click("RCToolPanel/Mask/Top/mBtnClose");
		Engine.RunSeconds(0.5f);
		Assert.False(tool.pIsShow);
		Assert.Equal("0|0|1|0|0|0|0|0|0", pd.ClothHadList[0]);
		CJRoleManage roles = Page<RCMainScene>().pRoleManager;
		Assert.Equal("zzxskin_2body_Suit1101", roles.GetCurSkin().pBody_2);

		// a role not owned yet: its outfits cannot be bought
		Click(RightTop + "BtnCloth");
		Click("RCToolPanel/Mask/mBtnRight/mBtnRight");
		Assert.Equal(2, tool.Roleid);
		Click("RCToolPanel/Mask/Cloth/ClothItem/Item11/Btn");
		Click("RCToolPanel/Mask/BuyBtn");
		Assert.Equal(1000, pd.GetPropNum(20004));
		Assert.Equal("0|0|0|0|0|0|0|0|0", pd.ClothUnLockList[1]);

		// the purchase was saved
		RunSetup.ReadSave();
		Assert.Equal(1000, RCPlayerData.Instance.GetPropNum(20004));
		Assert.Equal("0|0|1|0|0|0|0|0|0", RCPlayerData.Instance.ClothUnLockList[0]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RoleChoice_OwnedRoleBecomesCurrent_LockedRoleOnlyByPayment()
	{
		RunSetup.Boot(delegate (RCPlayerData p) { p.SetRoleUnLock(3101); });
		RCPlayerData pd = RCPlayerData.Instance;

		Click("RCMainPanel/Common/mBtnRole");
		RCRoleChangePanel panel = Page<RCRoleChangePanel>();
		Assert.True(panel.pIsShow);
		Assert.Equal(1, panel.ShowId);

		// 2101 is not owned: a buy button instead of choose; the store answers unpaid
		Click("RCRoleChangePanel/Mask/mBtnLeftRight/right/Right");
		Assert.Equal(2, panel.ShowId);
		Assert.True(Visible("RCRoleChangePanel/Mask/mBtnBuy"));
		Assert.False(Visible("RCRoleChangePanel/Mask/mBtnChoose"));
		Click("RCRoleChangePanel/Mask/mBtnBuy");
		Assert.False(pd.GetRoleUnlock(2101));
		Assert.False(pd.isUnlockMap(2));

		// 3101 is owned: choosing it makes it the hero and its map the current map
		Click("RCRoleChangePanel/Mask/mBtnLeftRight/right/Right");
		Assert.Equal(3, panel.ShowId);
		Click("RCRoleChangePanel/Mask/mBtnChoose");
		Assert.Equal(3101, pd.pInGameModelName);
		Assert.Equal(3, pd.MapId);
		Assert.Equal("3101", Page<RCMainScene>().pRoleManager.GetCurrentId());

		// paid: 2101 and its map are unlocked and 2101 is chosen
		Click("RCRoleChangePanel/Mask/mBtnLeftRight/left/Left");
		Paid(delegate { Click("RCRoleChangePanel/Mask/mBtnBuy"); });
		Assert.True(pd.GetRoleUnlock(2101));
		Assert.True(pd.isUnlockMap(2));
		Assert.Equal(2101, pd.pInGameModelName);

		Click("RCRoleChangePanel/Mask/mBtnClose/Image");
		Engine.RunSeconds(0.5f);
		Assert.False(panel.pIsShow);
		Assert.True(Page<RCMainPanel>().Common.pIsShow);
		Assert.Equal(new Vector3(-600, 0, 0), pd.MapPos[0]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LockedRole_BoughtWithCoins_IsWonAndBecomesTheHero()
	{
		RunSetup.Boot(delegate (RCPlayerData p) { p.AddAll(20004, 5000); });
		RCPlayerData pd = RCPlayerData.Instance;

		// the next hero, 2101, is locked: its screen opens (8000 coins)
		Click("RCMainPanel/Common/CommonBtn/BtnRight");
		RCRolePanel panel = Page<RCRolePanel>();
		Assert.True(panel.pIsShow);
		Assert.True(Visible("RCRolePanel/UIRoleInfo/InfoContent/2101"));
		Assert.False(Visible("RCRolePanel/UIRoleInfo/InfoContent/1101"));

		Click("RCRolePanel/UIRoleInfo/CostContent/Cost");
		Assert.False(pd.GetRoleUnlock(2101));
		Assert.Equal(5000, pd.GetPropNum(20004));

		pd.AddAll(20004, 4000);
		Click("RCRolePanel/UIRoleInfo/CostContent/Cost");
		Assert.True(pd.GetRoleUnlock(2101));
		Assert.Equal(1000, pd.GetPropNum(20004));
		Assert.True(Page<RCGetRolePanel>().pIsShow);

		// the role-won screen closes by itself; then 2101 is the hero and the role screen closes
		Engine.RunSeconds(2.5f);
		Assert.False(Page<RCGetRolePanel>().pIsShow);
		Assert.False(panel.pIsShow);
		Assert.Equal(2101, pd.pInGameModelName);
		RunSetup.ReadSave();
		Assert.True(RCPlayerData.Instance.GetRoleUnlock(2101));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RoleUpgrade_PaysEachLevel_NotEnoughLeavesTheLevel()
	{
		RunSetup.Boot(delegate (RCPlayerData p) { p.AddAll(20004, 1200); });
		RCPlayerData pd = RCPlayerData.Instance;

		// the main screen's middle button opens it on the hero
		Click("RCMainPanel/Common/FunBtns/MiddleBtns/BtnMiddle");
		RCUpRolePanel panel = Page<RCUpRolePanel>();
		Assert.True(panel.pIsShow);
		Assert.Equal("0/10", Text("RCUpRolePanel/UpRoleInfo/Content/Level"));

		Click("RCUpRolePanel/UpRoleInfo/Content/BtnUp");
		Assert.Equal(1, pd.GetRoleLevel(1101));
		Assert.Equal(700, pd.GetPropNum(20004));
		Assert.Equal("1/10", Text("RCUpRolePanel/UpRoleInfo/Content/Level"));
		Assert.Equal("5%", Text("RCUpRolePanel/UpRoleInfo/Content/BufContent/TxtBuf"));
		Assert.True(Visible("RCUpRolePanel/UpRoleInfo/LevelItem/Item1/Image"));
		Assert.False(Visible("RCUpRolePanel/UpRoleInfo/LevelItem/Item2/Image"));

		// level 2 costs 1000
		Click("RCUpRolePanel/UpRoleInfo/Content/BtnUp");
		Assert.Equal(1, pd.GetRoleLevel(1101));
		Assert.Equal(700, pd.GetPropNum(20004));

		Click("RCUpRolePanel/BtnClose");
		Assert.False(panel.pIsShow);
		Assert.Equal(1101, pd.pInGameModelName);
		Assert.Equal(1, RunSetup.ReadSave().GetRoleLevel(1101));
		// closed, it gives the main screen's buttons back
		Click(RightTop + "BtnAchievement");
		Assert.True(Page<RCAchiPanel>().pIsShow);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PetScreen_ChooseThePet_UpgradeHpToItsMax_NotEnoughDiamondsUpgradesNothing()
	{
		RunSetup.Boot(delegate (RCPlayerData p)
		{
			AddPet(p, 2, "3|4");
			p.CurPetid = 1;
			p.AddAll(20005, 30);
		});
		RCPlayerData pd = RCPlayerData.Instance;

		Click(RightTop + "BtnPet");
		Assert.True(Page<RCPetPanel>().pIsShow);
		Assert.Equal(2, Page<RCPetPanel>().pet.Count);

		// the second pet of the list: its screen
		Click("RCPetPanel/Mask/PetBg/pet/Viewport/Content/Item1/Common/Btn");
		RCPetShowPanel show = Page<RCPetShowPanel>();
		Assert.True(show.pIsShow);
		Assert.False(Page<RCPetPanel>().pIsShow);
		Assert.Equal("ncwsx_2", Sprite("RCPetShowPanel/Information/Bg/nameBg/Name"));

		Click("RCPetShowPanel/ChoosePetBtn/ChoosePetBtn");
		Assert.Equal(2, pd.CurPetid);
		Assert.Equal("Pet02", SingletonNoMono<SEHComponent>.Instance.pCurPetName);

		// hp: max level 2, costs 10 then 20 diamonds; at the max the button gives way
		Assert.Equal("10", Text("RCPetShowPanel/Information/UpGrand/HpButton/HpButton/Text"));
		Click("RCPetShowPanel/Information/UpGrand/HpButton/HpButton");
		Assert.Equal("0|0|0|0|0|0|1", pd.PetSkill[1]);
		Assert.Equal("20", Text("RCPetShowPanel/Information/UpGrand/HpButton/HpButton/Text"));
		Click("RCPetShowPanel/Information/UpGrand/HpButton/HpButton");
		Assert.Equal("0|0|0|0|0|0|2", pd.PetSkill[1]);
		Assert.Equal(0, pd.GetPropNum(20005));
		Assert.False(Visible("RCPetShowPanel/Information/UpGrand/HpButton/HpButton"));
		Assert.True(Visible("RCPetShowPanel/Information/UpGrand/HpButton/HpMaxLevelImg"));

		// the role skill costs 10 diamonds: none left
		Click("RCPetShowPanel/Information/UpGrand/SkillButton/SkillButton");
		Assert.Equal("0|0|0|0|0|0|2", pd.PetSkill[1]);

		// closing goes back to the list
		Click("RCPetShowPanel/Top/CloseBtn");
		Assert.False(show.pIsShow);
		Assert.True(Page<RCPetPanel>().pIsShow);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ReleasePet_GivesFragmentsAndKeepsTheActivePet_TheActivePetCannotGo()
	{
		RunSetup.Boot(delegate (RCPlayerData p)
		{
			AddPet(p, 2, "3|4");
			AddPet(p, 3, "5|1");
			p.CurPetid = 3;
		});
		RCPlayerData pd = RCPlayerData.Instance;

		// the active pet: releasing asks nothing and keeps it
		Click("RCMainPanel/Common/mBtnPet");
		Assert.Equal("ncwsx_3", Sprite("RCPetShowPanel/Information/Bg/nameBg/Name"));
		Click("RCPetShowPanel/GiveupPetBtn/GiveupPetBtn");
		Assert.False(Visible("RCPetShowPanel/GiveUpPet"));
		Assert.Equal(3, pd.PetNum.Count);
		Click("RCPetShowPanel/Top/CloseBtn");

		// the first pet, from the list: released for three fragments
		Click(RightTop + "BtnPet");
		Click("RCPetPanel/Mask/PetBg/pet/Viewport/Content/Item0/Common/Btn");
		Click("RCPetShowPanel/GiveupPetBtn/GiveupPetBtn");
		Assert.True(Visible("RCPetShowPanel/GiveUpPet"));
		Click("RCPetShowPanel/GiveUpPet/Certain");
		Assert.Equal(3, pd.GetPropNum(20037));
		Assert.Equal(2, pd.PetNum.Count);
		Assert.Equal("3|4", pd.PetSkillId[0]);
		Assert.Equal("3", pd.PetNum[pd.CurPetid - 1].Split('|')[1]);
		Assert.False(Page<RCPetShowPanel>().pIsShow);
		Assert.True(Page<RCPetPanel>().pIsShow);
		Assert.Equal(2, ShownItems("RCPetPanel/Mask/PetBg/pet/Viewport/Content"));

		// closing the list shows the active pet over the main screen
		Click("RCPetPanel/Mask/Top/closeBtn");
		Assert.Equal("Pet03", SingletonNoMono<SEHComponent>.Instance.pCurPetName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void Egg_BoughtIncubatedAndOpenedWhenReady_HatchesANewPetShownAtOnce()
	{
		RunSetup.Boot(delegate (RCPlayerData p)
		{
			p.AddAll(20004, 3000);
		});
		RCPlayerData pd = RCPlayerData.Instance;

		Click(RightTop + "BtnEgg");
		RCEggPanel eggs = Page<RCEggPanel>();
		Assert.True(eggs.pIsShow);
		Click("RCEggPanel/Mask/BuyEgg");
		Assert.Equal(1000, pd.GetPropNum(20004));
		Assert.Equal(new int[] { 1 }, pd.pEggList.ToArray());
		Assert.False(Visible("RCEggPanel/Mask/BuyEgg"));
		Assert.Equal("egg_1", Sprite("RCEggPanel/Mask/EggBg/EUI_eggpanel_glow/EggICONBg/Image"));

		// incubating: opening before the 15 minutes are up costs diamonds, there are none
		Click("RCEggPanel/Mask/EggBg/Incubation");
		Assert.Equal(1, pd.EggLq);
		Click("RCEggPanel/Mask/EggBg/OpenBtn");
		Assert.True(eggs.pIsShow);
		Assert.Equal(1, pd.pEggList.Count);

		// ready: opening is free, the egg hatches on a tap
		// long waits in one-second frames, so that the test stays quick
		Engine.FrameTime = 5f;
		Engine.RunSeconds(901f);
		Engine.FrameTime = 1f / 30f;
		Click("RCEggPanel/Mask/EggBg/OpenBtn");
		Assert.False(eggs.pIsShow);
		Assert.True(Page<RCGetBoxPanel>().pIsShow);
		Engine.RunSeconds(1.5f);
		Click("RCGetBoxPanel/ShowProp");
		Engine.RunSeconds(2.5f);
		Assert.Equal(2, pd.PetNum.Count);
		Assert.Empty(pd.pEggList);
		Assert.False(Page<RCGetBoxPanel>().pIsShow);
		Assert.True(Page<RCPetShowPanel>().pIsShow);
		// the screen shows the new pet, not the active one: it can be released at once
		Assert.Equal("ncwsx_" + pd.PetNum[1].Split('|')[1], Sprite("RCPetShowPanel/Information/Bg/nameBg/Name"));
		Assert.Equal("cwsx_24", Sprite("RCPetShowPanel/ChoosePetBtn/ChoosePetBtn/Image"));
		Click("RCPetShowPanel/GiveupPetBtn/GiveupPetBtn");
		Click("RCPetShowPanel/GiveUpPet/Certain");
		Assert.Equal(1, pd.PetNum.Count);
		Assert.Equal(3, pd.GetPropNum(20037));
		Assert.True(Page<RCPetPanel>().pIsShow);

		// another egg: 1000 coins left, 2000 needed
		Click("RCPetPanel/Mask/Top/closeBtn");
		Click(RightTop + "BtnEgg");
		Click("RCEggPanel/Mask/BuyEgg");
		Assert.Empty(pd.pEggList);
		Assert.Equal(1000, pd.GetPropNum(20004));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FreeEgg_AfterItsCountdown_OpensAPropBoxThatGivesItsRewardsTapByTap()
	{
		RunSetup.Boot(null);
		RCPlayerData pd = RCPlayerData.Instance;

		Click(RightTop + "BtnEgg");
		Click("RCEggPanel/Mask/ChooseEgg/mBtnFreeEgg");
		Assert.Equal(1, pd.FreeEggLq);
		Assert.False(Visible("RCEggPanel/Mask/ChooseEgg/FreemBtnOpenBtn"));
		// long waits in one-second frames, so that the test stays quick
		Engine.FrameTime = 5f;
		Engine.RunSeconds(1801f);
		Engine.FrameTime = 1f / 30f;
		Click("RCEggPanel/Mask/ChooseEgg/FreemBtnOpenBtn");
		RCGetBoxPanel box = Page<RCGetBoxPanel>();
		Assert.True(box.pIsShow);
		Assert.Equal(3, pd.eggTypeId);

		// the box opens on a tap; each later tap shows one reward and gives it, then the summary
		Engine.RunSeconds(1.5f);
		Click("RCGetBoxPanel/ShowProp");
		Engine.RunSeconds(2.5f);
		Assert.Equal(0, pd.GetPropNum(20004));
		for (int i = 0; i < 11 && !Visible("RCGetBoxPanel/DEgg"); i++)
		{
			Click("RCGetBoxPanel/ShowProp");
		}
		Assert.True(Visible("RCGetBoxPanel/DEgg"));
		Assert.Equal(3, pd.GetPropNum(20001));
		Assert.Equal(3, pd.GetPropNum(20002));
		Assert.Equal(2000, pd.GetPropNum(20004));
		Assert.Equal("+2000", Text("RCGetBoxPanel/DEgg/Prop/Item3/PropNum"));

		// closing drops the opened egg and goes back to the eggs
		Click("RCGetBoxPanel/mBtnClose");
		Assert.False(box.pIsShow);
		Assert.True(Page<RCEggPanel>().pIsShow);
		Assert.Empty(pd.pEggList);
		Assert.Empty(Engine.Exceptions);
	}

	// An item egg opened when its countdown is over: closing its box drops that egg only, the next
	// egg stays queued.
	[Fact]
	public void ReadyItemEgg_ClosingItsBoxDropsOnlyThatEgg()
	{
		RunSetup.Boot(delegate (RCPlayerData p)
		{
			p.SaveEgg(3);
			p.SaveEgg(1);
		});
		RCPlayerData pd = RCPlayerData.Instance;
		Click(RightTop + "BtnEgg");
		Click("RCEggPanel/Mask/EggBg/Incubation");
		Engine.FrameTime = 5f;
		Engine.RunSeconds(901f);
		Engine.FrameTime = 1f / 30f;
		Click("RCEggPanel/Mask/EggBg/OpenBtn");
		Assert.Equal(3, pd.eggTypeId);
		Engine.RunSeconds(1.5f);
		Click("RCGetBoxPanel/ShowProp");
		Engine.RunSeconds(2.5f);
		for (int i = 0; i < 11 && !Visible("RCGetBoxPanel/DEgg"); i++)
		{
			Click("RCGetBoxPanel/ShowProp");
		}
		Click("RCGetBoxPanel/mBtnClose");
		Assert.Equal(new int[] { 1 }, pd.pEggList.ToArray());
		Assert.Empty(Engine.Exceptions);
	}

	// A pet of type petId with the two skills, every level 0 and every max level 2.
	static void AddPet(RCPlayerData pd, int petId, string skills)
	{
		pd.PetidNum++;
		pd.PetNum.Add(pd.PetidNum + "|" + petId);
		pd.PetSkillId.Add(skills);
		pd.PetSkill.Add("0|0|0|0|0|0|0");
		pd.PetMaxSkillBuf.Add("2|2|2|2|2|2|2");
		pd.SPetSkillBuf.Add("0|0|0|0|0|0|0");
	}

	// The items shown under a list (its hidden template left out).
	static int ShownItems(string path)
	{
		int n = 0;
		foreach (Transform item in Node(path))
		{
			if (item.gameObject.activeSelf) n++;
		}
		return n;
	}
}
