/*
 * Drives one wardrobe slot for a role's clothing item. initCloth turns a global cloth id into a
 * per-role index, and ReflashUI uses that index to read the player's '|'-separated unlock and
 * owned strings and to recolour the slot. A click on the slot checks the cloth table. If the item
 * has a material, it puts that material on the role model's equipment slot, saves the player data,
 * and either applies the cloth or shows the tool panel's buy button with its price. Update maps
 * the index to one of four equipment slots, and ChangeCloth reads that mapping.
 */
using UnityEngine;
using System;
using Object=System.Object;
using System.Runtime.CompilerServices;
using JsonFx.Json;
using LitJson;

public class ClothItem : UIElement
{
    /// <summary>
    /// Icon of the cloth, switched between colour and gray by its lock state.
    /// </summary>
    public UIGrayImage Prop;
    public UIImage clothBg;
    private UIImage GrayClothBG;
    private UIButton Btn;
    /// <summary>
    /// Role number starting at 1; roleid - 1 indexes the per-role lists in the player data and the
    /// tool panel.
    /// </summary>
    private int roleid;
    private UIImage BuleImg;
    private UIImage Tip;
    private RCPlayerData pd = RCPlayerData.Instance;
    private RCToolPanel RCToolPanel
          = GameStateManager.Instance.pCurrentGS.
          CreateAndGetUIPage<RCToolPanel>();
    /// <summary>
    /// Per-role cloth index, used both as a split index into the unlock strings and as part of the
    /// table key roleid * 10 + clothID.
    /// </summary>
    private int clothID = 1;
    /// <summary>
    /// Equipment slot chosen by Update: 1 hat, 2 body, 3 hand, 4 feet.
    /// </summary>
    private int roleClothid = 1;
    protected override void OnCreate()
    {

        Prop = this.GetElement<UIGrayImage>("Prop");
        clothBg = this.GetElement<UIImage>("ClothBg");
        GrayClothBG = this.GetElement<UIImage>("GrayClothBG");
        Btn = this.GetElement<UIButton>("Btn");
        Btn.OnBindEventClick(ButtonClick);
        BuleImg = this.GetElement<UIImage>("BuleBg");
        Tip = this.GetElement<UIImage>("Tip");
    }
    /// <summary>
    /// Splits the global id into role and index: ClothId 23 with RoleId 2 gives clothID 3, and the
    /// icon path "2101_23".
    /// </summary>
    public void initCloth(int ClothId, int RoleId)
    {

        roleid = RoleId;
        clothID = ClothId - RoleId * 10;
        // roleid * 1000 + 101 is the same role key that ReflashUI and ChangeCloth pass to the
        // player data.
        Prop.SetContentPath((roleid * 1000 + 101).ToString() + "_" + ClothId.ToString());
        ReflashUI();
    }


    protected override void OnHide()
    {

        base.OnHide();
    }

    protected override void OnShow()
    {
        base.OnShow();

    }

    public void TipHide()
    {
        Tip.Hide();
    }

    /// <summary>
    /// Shows the marker when NewClothid holds this cloth under tipId, e.g. clothID 3 and tipId 2
    /// match the entry 23. A non-empty list with no match leaves the marker as it was.
    /// </summary>
    public void TipShow(int tipId)
    {
        for (int i = 0; i < pd.NewClothid.Count; i++)
        {
            int w = pd.NewClothid[i];
            if (w == clothID + tipId * 10)
            {
                Tip.Show();
            }
        }
        if (pd.NewClothid.Count == 0)
        {
            TipHide();

        }
    }
    private void ReflashUI()
    {

        // The role's unlock string is split on '|' and read at position clothID, so it needs more
        // than clothID fields; "1" means unlocked.
        if (pd.ClothUnLockList[roleid - 1].Split('|')[clothID] == "1")
        {
            GrayClothBG.Hide();
            clothBg.Show();
            Prop.SetToColor();
            // An unlocked cloth gets the hz_3 background if the role already owns it and hz_2 if
            // it does not.
            if (pd.ClothHadList[roleid - 1].Split('|')[clothID] == "1")
            {
                clothBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder
                   (string.Format("Image/RCat/RCClothPanel/hz_{0}", "3")));
            }
            else
            {

                clothBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder
                  (string.Format("Image/RCat/RCClothPanel/hz_{0}", "2")));

            }

        }
        else
        {
            GrayClothBG.Show();
            clothBg.Hide();
            Prop.SetToGray();
        }
        // The tool panel's activation icon depends on every cloth of this role being unlocked. In
        // that case the current role's skill number is also set to 1.
        if (pd.AllClothUnLock(roleid * 1000 + 101))
        {
            RCToolPanel.activation.
               SetSprit(ObjectLoader.
               GetSpriteBySpriteHolder(string.
               Format("Image/RCat/RCToolPanel/{0}", "hz_6")));
            pd.SetRoleSkillNum(int.Parse(SingletonNoMono
               <RCUILogic>.Instance.
               GetRoleManager().
               GetCurrentId()), 1);
        }
        else
        {
            RCToolPanel.activation.
              SetSprit(ObjectLoader.
              GetSpriteBySpriteHolder(string.
              Format("Image/RCat/RCToolPanel/{0}", "hz_7")));
        }
        // The blue highlight marks the index recorded by the last click.
        if (pd.ClickClothList == clothID)
        {
            BuleImg.Show();

        }
        else
        {
            BuleImg.Hide();
        }
    }


    /// <summary>
    /// Equips the cloth only if its table row has a material other than "0". The material goes into
    /// the slot picked by roleClothid, and a roleClothid outside 1 to 4 changes no slot.
    /// </summary>
    public void ChangeCloth()
    {
        if (ConfigDataT<Clothdata>.dataMap[roleid * 10 + clothID].
            MaterialsName != "0")
        {
            SkinChange sc = (RCToolPanel.pModelList[roleid - 1].
                pTransform.GetComponent<SkinChange>());
            // Passed the index and role before the skin is rebuilt and saved.
            pd.GetClickCloth(clothID, roleid);
            SkinEquipLogic.EquipsSkin equips
                = SingletonNoMono<RCUILogic>.Instance.
                GetRoleManager().GetCurSkin();
            if (roleClothid == 1)
            {
                sc.pEquipsSkin.pHat_0 = ConfigDataT<Clothdata>.
                    dataMap[roleid * 10 + clothID].MaterialsName;
            }
            else if (roleClothid == 2)
            {
                sc.pEquipsSkin.pBody_2 = ConfigDataT<Clothdata>.
                    dataMap[roleid * 10 + clothID].MaterialsName;
            }
            else if (roleClothid == 3)
            {
                sc.pEquipsSkin.pHand_3 = ConfigDataT<Clothdata>.
                    dataMap[roleid * 10 + clothID].MaterialsName;

            }
            else if (roleClothid == 4)
            {
                sc.pEquipsSkin.pFeet_4 = ConfigDataT<Clothdata>.
                    dataMap[roleid * 10 + clothID].MaterialsName;
            }

            sc.RefreshEquip();
            pd.Save();

            // Unlocked cloths are recorded as worn under the role key and slot. Locked ones show
            // the buy button, whose icon comes from costType and whose label is costNum.
            if (pd.ClothUnLockList[roleid - 1].Split('|')[clothID] == "1")
            {
                pd.changeCloth(roleid * 1000 + 101, roleClothid, ConfigDataT<Clothdata>.
                    dataMap[roleid * 10 + clothID].MaterialsName);
                RCToolPanel.mBtnBuy.Hide();
            }
            else
            {
                RCToolPanel.mBtnBuy.Show();
                RCToolPanel.
                 BuyImg.SetSprit(ObjectLoader.
                 GetSpriteBySpriteHolder(string.
                 Format("Image/RCat/RCGetPanel/{0}",
                 ConfigDataT<Clothdata>.dataMap[clothID + roleid * 10].
                 costType)));
                RCToolPanel.BuyText.
                    SetText(ConfigDataT<Clothdata>.dataMap[clothID + roleid * 10].costNum.ToString());
            }
        }
    }
    void ButtonClick(GameObject go)
    {

        // The Tip marker is cleared on every click of this slot, and the analytics event is sent
        // even when the cloth has no material.
        if (go == Btn.gameObject)
        {
            Tip.Hide();
            if (ConfigDataT<Clothdata>.dataMap[roleid * 10 + clothID]
                .MaterialsName != "0")
            {

                SEHGameData.Instance.Roleid = roleid * 1000 + 101;
                ChangeCloth();
                ReflashUI();
                SEHGameData.Instance.pClothid = clothID;
                pd.ClickClothList = clothID;
                RCToolPanel.RoleTextBg.Show();
                RCToolPanel.RoleText.SetText(ConfigDataT<Clothdata>.dataMap[roleid * 10 + clothID].name);
                // Key 15 is role 1, index 5. For it the tool panel shows its tip image and hides
                // the buy button that ChangeCloth may just have shown.
                if (roleid * 10 + clothID == 15)
                {
                    RCToolPanel.TipImg.Show();
                    RCToolPanel.mBtnBuy.Hide();
                }
                else
                {
                    RCToolPanel.TipImg.Hide();
                }
                // Indices 1 and 5 are the ones Update maps to the hat slot, and they play the
                // clo_head1 trigger.
                if (clothID == 1 || clothID == 5)
                {

                    RCToolPanel.m_lstModelAnim[roleid - 1].
                        SetTrigger("clo_head1");
                }
                else
                {
                    RCToolPanel.m_lstModelAnim[roleid - 1].
                        SetTrigger("clo_head2");
                }
            }

            SingletonNoMono<SystemCaller>.Instance.OnEvent("ToolPanel", "ClickCloth", "0");
        }
    }
    /// <summary>
    /// The slot comes from the index: 1 to 4 map to themselves, 5 to 7 take clothID % 4 (so 6 gives
    /// 2), and 8 gives 4. Above 8 the modulo applies again, so 12 gives 0 and selects no slot.
    /// </summary>
    private void Update()
    {


        if (clothID > 4)
        {
            if (clothID == 8)
            {
                roleClothid = 4;

            }
            else
            {
                roleClothid = clothID % 4;
            }
        }
        else
        {

            roleClothid = clothID;
        }
    }
}
