/*
 * One leaderboard row. initItem loads the score, head sprite and name for a RankData id. Ids that
 * are multiples of 100 stand for the player and read entry 0 after the current name and head are
 * copied in. initItem also stores the row's rank number. Update redraws every frame from RankId
 * and prankNum, so the label follows when RCRankPanel.ChangePos renumbers rows after initItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankItem : UIElement
{
    private const string PATH = "Image/RCat/RCRankPanel/{0}";

    private UIImage Ranking;
    private UIImage Bg;
    private UIImage ScoreBg;
    private UIText ScoreNum;
    private UIText Name;
    /// <summary>
    /// Copied from the entry by initItem; ChangePos compares rows by this value.
    /// </summary>
    public int Score;
    public int RankId;

    private UIImage HeadIcon;

    private UIText RankNum;
    /// <summary>
    /// Displayed rank; initItem sets it, then ChangePos adjusts it.
    /// </summary>
    public int prankNum;
    protected override void OnCreate()
    {
        Bg = GetElement<UIImage>("ImageBlack");
        ScoreBg = GetElement<UIImage>("Score");
        ScoreNum = GetElement<UIText>("Score/Text");
        Name = GetElement<UIText>("roleName");
        HeadIcon = GetElement<UIImage>("role");
        RankNum = GetElement<UIText>("RankNum");
        Ranking = GetElement<UIImage>("Ranking");
    }

    protected override void OnShow()
    {
        Show();
    }

    protected override void OnHide()
    {
        Hide();
    }

    public void initItem(int id,int rankNum)
    {
        // For example, id 200 becomes the player's row with RankId 0, while id 213 reads entry 213
        // directly.
        if (id % 100 == 0)
        {
            id = 0;
            ConfigDataT<RankData>.dataMap[0].name = RCPlayerData.Instance.roleName;
            ConfigDataT<RankData>.dataMap[RankId].headIcon = RCPlayerData.Instance.roleHeadNum;
            RankId = id;
        }
        else
        {
            RankId = id;
        }

        //分数
        ScoreNum.SetText(ConfigDataT<RankData>.dataMap[RankId].baseScore.ToString());
        Score = ConfigDataT<RankData>.dataMap[RankId].baseScore;
        
        //头像
        HeadIcon.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<RankData>.dataMap[RankId].headIcon)));

        //名称
        Name.SetText(ConfigDataT<RankData>.dataMap[RankId].name);

        //排名
        prankNum = rankNum;
    }

    private void Update()
    {
        // The top three use background phb_24 plus medal phb_1, phb_2 or phb_3; lower rows use
        // phb_25 and hide the medal. In both branches the player row (RankId 0) uses background
        // phb_26 and score background phb_32 instead of phb_31.
        RankNum.SetText(prankNum.ToString());
        if(prankNum <= 3)
        {
            if(RankId == 0)
            {
                Bg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_26")));
                ScoreBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_32")));
            }
            else
            {
                Bg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_24")));
                ScoreBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_31")));
            }

            Ranking.Show();
            if(prankNum == 1)
            {
                Ranking.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_1")));
            }
            else if(prankNum == 2)
            {
                Ranking.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_2")));
            }
            else if(prankNum == 3)
            {
                Ranking.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_3")));
            }
        }
        else
        {
            if (RankId == 0)
            {
                Bg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_26")));
                ScoreBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_32")));
            }
            else
            {
                Bg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_25")));
                ScoreBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_31")));
            }
            Ranking.Hide();
        }
    }
}
