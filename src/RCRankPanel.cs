/*
 * Ranking screen that places the player among twenty generated rows for their score band. OnShow
 * copies the player's best score, name, band and head into RankData entry 0. refreshUI then shows
 * the best score, picks the band badge from score thresholds and sets pd.CurRoleRank. initRank
 * uses that band to build rows for a block of twenty RankData ids, the lowest of which RankItem
 * turns into the player's row, and ChangePos moves lower-scoring rows below the player and
 * renumbers them. Update keeps the player's head, name and row in step with edits from
 * RCRankEditorPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RCRankPanel : UIBoxBase
{
    private const string PATH = "Image/RCat/RCRankPanel/{0}";
    //RankNum代表的是当前有多少个条目
    private int RankNum;
    private UIText ScoreNum;
    private UIImage Segment;
    
    private UIImage AdImage;
    private UIButton mBtnEidtor;

    private UIButton mBtnClose;

    private GameObject RankItem;
    private RectTransform mContent;

    private GridLayoutGroup mGrid;

    //玩家信息显示
    private UIImage UnrankHead;
    private UIText UnrankName;
    private UIText UnrankScore;
    private UIImage UnRank;

    
    RCPlayerData pd = RCPlayerData.Instance;

    /// <summary>
    /// Rows in creation order; after initRank, the last one is the player's.
    /// </summary>
    List<RankItem> rank = new List<RankItem>();
   
    protected override void OnCreate()
    {
        base.OnCreate();
        //未上榜玩家信息
        UnRank = GetElement<UIImage>("Unrank");
        UnrankHead = GetElement<UIImage>("Unrank/role");
        UnrankName = GetElement<UIText>("Unrank/roleName");
        UnrankScore = GetElement<UIText>("Unrank/Score/Text");

        AdImage = GetElement<UIImage>("guanggao");
        RankItem = transform.FindChild("Case/Ranking/Viewport/Content/Image").gameObject;
        RankItem.gameObject.SetActive(false);

        Segment = GetElement<UIImage>("RoleLevel");
       
        
        ScoreNum = GetElement<UIText>("BestDis/Text");


        mBtnEidtor = GetElement<UIButton>("BtnEditor");
        mBtnEidtor.OnBindEventClick(this.BtnClick);

        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(this.BtnClick);

        mContent = transform.FindChild("Case/Ranking/Viewport/Content").GetComponent<RectTransform>();
        mGrid = mContent.GetComponent<GridLayoutGroup>();




    }

    protected override void OnShow()
    {
        base.OnShow();
        // Entry 0 holds the player's row data; RankItem.initItem redirects the player's id to it.
        ConfigDataT<RankData>.dataMap[0].baseScore = pd.pBestScore;
        ConfigDataT<RankData>.dataMap[0].name = pd.roleName;
        // This copies the band from before refreshUI recomputes it below.
        ConfigDataT<RankData>.dataMap[0].ranking = pd.CurRoleRank;
        ConfigDataT<RankData>.dataMap[0].headIcon = pd.roleHeadNum;
        // Must run before initRank, because it sets pd.CurRoleRank, which picks the id block.
        refreshUI();
        // Row numbers restart at 1 for the rows built next.
        RankNum = 0;
        initRank();
    }
    protected override void OnHide()
    {
        base.OnHide();
        SEHGameData.Instance.IsClickMainPanelBtn = false;
    }

    /// <summary>
    /// 生成范围内ID的随机名称与分数的排行条目
    /// </summary>
    private void initRank()
    {

        rank.Clear();

        if (pd.CurRoleRank >= 0 && pd.CurRoleRank <= 15)
        {
            // Band b gives ids b*100+19 down to b*100, twenty rows numbered 1 to 20 in that order.
            // For example, band 2 builds ids 219..200, and id 200, being divisible by 100, is
            // shown as the player.
            for (int i = pd.CurRoleRank * 100 + 19,count = pd.CurRoleRank * 100; i >= count; i--)
            {
                RankNum++;
                RankItem item = null;

                item = AddElement<RankItem>(this.RankItem, string.Format("Item{0}", i));
                item.initItem(i, RankNum);
                item.Show();

                rank.Add(item);
            }

            ChangePos();
            // Below 1000 the player is unranked, so the player row is hidden and the Unrank panel
            // set up in refreshUI stands in for it.
            if (pd.pBestScore < 1000)
            {
                rank[rank.Count - 1].Hide();
            }
            else
            {
                rank[rank.Count - 1].Show();
            }
        }
        else
        {
            Debug.Log("段位不存在");
        }
    }


    /// <summary>
    /// 更改排行条目的位置，分数低的往下排
    /// 并设置名次
    /// 将玩家本人排名在倒数第一的位置
    /// </summary>
    private int ranknum;
    /// <summary>
    /// Compares every row with the player's row, which is last in the list. A lower-scoring row
    /// moves toward the end, with each move using a sibling index 20 higher than the one before,
    /// and its number goes up by one. A row scoring at least as much sets the player's number to
    /// its own plus one. Example: rows 1–5 beat the player and 6–19 do not, so the player becomes 6
    /// and rows 6–19 become 7–20. The player's own turn leaves its number unchanged.
    /// </summary>
    private void ChangePos()
    {
        int index = 0;
        for (int i = 0, count = rank.Count; i < count; i++)
        {
            if (rank[rank.Count - 1].Score > rank[i].Score )
            {
                index += 20;
                rank[i].transform.SetSiblingIndex(index);

                rank[i].prankNum =  rank[i].prankNum +1;
            }
            else 
            {
                rank[i].prankNum = rank[i].prankNum + 1;
                ranknum = rank[i].prankNum;
                rank[rank.Count - 1].prankNum = ranknum;

                rank[i].prankNum = rank[i].prankNum - 1;
            }

        }
    }

    /// <summary>
    /// UI框设置自适应子物体的个数
    /// </summary>
    private void SetContentSize()
    {
        Vector2 size = mContent.sizeDelta;
        int col = rank.Count;
        // Height is the row count times (spacing + cell height), plus the top padding; 20 rows
        // with 100 cell height, 10 spacing and 5 padding give 2205.
        size.y =( col * (mGrid.spacing.y + mGrid.cellSize.y) ) + (mGrid.padding.top);

        mContent.sizeDelta = size;
    }

    /// <summary>
    /// Bands are half-open ranges: 1000–7258 is band 0 with badge phb_9, and each higher band uses
    /// phb_{band+9}. For example, 20000 lies in [18862, 25485), so the badge is phb_11 and
    /// CurRoleRank becomes 2. Scores of 4957664 or more match no band and keep the previous badge
    /// and CurRoleRank.
    /// </summary>
    private void refreshUI()
    {
       
        ScoreNum.SetText(pd.pBestScore.ToString());
        UnrankScore.SetText(pd.pBestScore.ToString());
        //下榜排名中自己的分数和称号
        if( pd.pBestScore < 1000)
        {
            Segment.Hide();
            UnRank.Show();
        }
        else
        {
            Segment.Show();
            UnRank.Hide();
            //段位划分

            if (pd.pBestScore >= 1000 && pd.pBestScore < 7259)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_9")));
                pd.CurRoleRank = 0;
            }
            else if (pd.pBestScore >= 7259 && pd.pBestScore < 18862)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_10")));
                pd.CurRoleRank = 1;
            }
            else if (pd.pBestScore >= 18862 && pd.pBestScore < 25485)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_11")));
                pd.CurRoleRank = 2;
            }
            else if (pd.pBestScore >= 25485 && pd.pBestScore < 34571)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_12")));
                pd.CurRoleRank = 3;
            }
            else if (pd.pBestScore >= 34571 && pd.pBestScore < 52389)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_13")));
                pd.CurRoleRank = 4;
            }
            else if (pd.pBestScore >= 52389 && pd.pBestScore < 78409)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_14")));
                pd.CurRoleRank = 5;
            }
            else if (pd.pBestScore >= 78409 && pd.pBestScore < 108586)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_15")));
                pd.CurRoleRank = 6;
            }
            else if (pd.pBestScore >= 108586 && pd.pBestScore < 193139)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_16")));
                pd.CurRoleRank = 7;
            }
            else if (pd.pBestScore >= 193139 && pd.pBestScore < 596668)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_17")));
                pd.CurRoleRank = 8;
            }
            else if (pd.pBestScore >= 596668 && pd.pBestScore < 998793)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_18")));
                pd.CurRoleRank = 9;
            }
            else if (pd.pBestScore >= 998793 && pd.pBestScore < 1488682)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_19")));
                pd.CurRoleRank = 10;
            }
            else if (pd.pBestScore >= 1488682 && pd.pBestScore < 1990049)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_20")));
                pd.CurRoleRank = 11;
            }
            else if (pd.pBestScore >= 1990049 && pd.pBestScore < 2486638)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_21")));
                pd.CurRoleRank = 12;
            }
            else if (pd.pBestScore >= 2486638 && pd.pBestScore < 2957757)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_22")));
                pd.CurRoleRank = 13;
            }
            else if (pd.pBestScore >= 2957757 && pd.pBestScore < 4957664)
            {
                Segment.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "phb_23")));
                pd.CurRoleRank = 14;
            }
        }

        
    }

    private void BtnClick(GameObject go)
    {
        if (go == mBtnEidtor.gameObject)
        {
            // After the editor saves, this panel's Update picks up the new name and head on
            // following frames.
            RCRankEditorPanel myRole = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCRankEditorPanel>();

            if (myRole != null)
            {
                myRole.Show();
            }
        }
        else if(go == mBtnClose.gameObject)
        {
            Hide();
        }
    }

    /// <summary>
    /// Runs every frame, so name and head edits appear without reopening the panel. rank[19] is the
    /// player row because initRank builds twenty rows. Re-running initItem on it with id 0 reloads
    /// entry 0 while keeping its rank number. This step only runs for scores above 1000.
    /// </summary>
    private void Update()
    {
        UnrankHead.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, pd.roleHeadNum)));
        UnrankName.SetText(pd.roleName);
        //刷新头像
        if (pd.pBestScore > 1000)
        {
            rank[19].initItem(0, rank[19].prankNum);
        }
    }
}
