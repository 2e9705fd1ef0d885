/*
 * Shows one shop entry from the RCShopData config as a clickable tile and reports which entry was
 * tapped. OnCreate finds the child images and binds the whole "BG" object as the button, so
 * initShopItem can only run after creation, because it sets sprites on those elements.
 * initShopItem stores the id, picks one of two background and cost-frame pairs by id, and loads
 * the product, name, cost icon, cost count and cost hint from that id's config row. A tap passes
 * the stored id to OnShopItemClick.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RCHDShopItem : UIElement
{
    private int ShopId;
    private UIImage bg;
    private UIImage prop;
    private UIImage CostImage;
    private UIText CostText;
    private UIImage NameImg;
    private UIButton mBtnBuy;
    private UIImage CostBg;
    private UIImage CostNum;
    protected override void OnCreate()
    {
        bg = GetElement<UIImage>("BG/Bg");
        prop = GetElement<UIImage>("BG/Bg/prop");
        NameImg = GetElement<UIImage>("BG/tip");
        CostImage = GetElement<UIImage>("BG/CostrBg/Prop");
        CostText = GetElement<UIText>("BG/CostrBg/Text");
        mBtnBuy = GetElement<UIButton>("BG");
        mBtnBuy.OnBindEventClick(ButtonClick);
        CostBg = GetElement<UIImage>("BG/CostrBg");
        CostNum = GetElement<UIImage>("BG/CostrBg/Cost");
    }
    public delegate void ShopItemDelegate(int id);
    /// <summary>
    /// Set by the owning panel. While it is null, taps do nothing.
    /// </summary>
    public ShopItemDelegate OnShopItemClick;

    private void ButtonClick(GameObject go)
    {
        if (OnShopItemClick != null)
        {
            OnShopItemClick(ShopId);
        }
    }

    public void initShopItem(int shopId)
    {
        ShopId = shopId;

        // Ids 5 and above get the first sprite pair. Ids 4 and below, including 0 and negatives,
        // get the second pair.
        if (ShopId > 4)
        {
            bg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCShopPanel/{0}", "sd_35")));
            CostBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCShopPanel/{0}", "sd_23")));
        }
        else
        {
            bg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCShopPanel/{0}", "sd_36")));
            CostBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCShopPanel/{0}", "sd_22")));
        }

        prop.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCShopPanel/{0}", ConfigDataT<RCShopData>.dataMap[ShopId].artId)));
        NameImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCShopPanel/{0}", ConfigDataT<RCShopData>.dataMap[ShopId].NameImg)));
        // getItem maps an item id to a count. Each pass overwrites the same icon and text, so with
        // several entries the last one enumerated is what stays on screen. An empty map leaves
        // both as they were.
        Dictionary<int, int> itemDic = ConfigDataT<RCShopData>.dataMap[ShopId].getItem;
        foreach (KeyValuePair<int, int> item in itemDic)
        {
            CostImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", item.Key)));
            CostText.SetText(item.Value.ToString ());
        }
        // The hint sprite name is built in two steps. For example, costHintId 2 becomes "zf_2" and
        // then "Image/RCat/RCShopPanel/zf_2".
        CostNum.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCShopPanel/{0}", string.Format("zf_{0}", ConfigDataT<RCShopData>.dataMap[shopId].costHintId))));
    }

    protected override void OnShow()
    {
        base.OnShow();
    }
    protected override void OnHide()
    {
        base.OnHide();
    }

}
