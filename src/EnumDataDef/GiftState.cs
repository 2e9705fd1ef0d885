/*
 * Gift triggers, covering pass and win rewards, the daily sign-in, first-open gifts, gifts per
 * pass and character gifts; Nagative at 0 is the default.
 */
namespace EnumDataDef
{
    public enum GiftState
    {
        Nagative = 0,
        /// <summary>
        /// Members after Nagative count up implicitly, so DailySignGift is 7, and inserting a
        /// member shifts every later value.
        /// </summary>
        PassSelectUIGfit1,
        PassSelectUIGfit2,
        PassWinBronzeGift,
        PassWinSilverGift,
        PassWinGoldGift,
        PassWinUnFreeGift,

        DailySignGift,

        CharacterUIFirstOpenGfit,
        PetUIFirstOpenGift,

        FirstPassPropGift,
        FirstPassPropSecondGift,

        SecondPassPropGift,
        SecondPassPropSecondGift,

        ThirdPassPropGift,
        ThirdPassSecondPropGift,

        FourthPassPropGift,
        FourthPassPropSecondGift,

        DiamondAndGiftUnEnough, //弹出购买  商城购买，如果钻石数量足够现实两个button，不然显示 钻石购买界面

        ThirdPassFirstWinGift,
        EnterSecondPassGift,

        MaxLevelUpGift,

        CharaterFeiFei,
        CharaterChaorenqiang,
        CharacterBobi,
        CharacterXiaodaidai,
    }
}
