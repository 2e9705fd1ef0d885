/*
 * One star in a pet's rating row: it works out the current pet's star count and shows itself only
 * if its position is below that count. OnShow must run before initScore, because it sets the two
 * skill columns the score reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreItem: UIElement
{
    private UIImage starImage;

    private int PetSkill1;
    private int PetSkill2;

    private RCPlayerData pd = RCPlayerData.Instance;


    private int StarNum;


    private int qualityNum;
    protected override void OnCreate()
    {
        starImage = GetElement<UIImage>("Star");
    }


    /// <summary>
    /// 生成评分
    /// </summary>
    /// <param name="ScoreId"></param>
    public void initScore(int ScoreId)
    {
        // Fields 5 and 6 of the pet's max-skill record weigh 150 and 50, the two skill columns
        // weigh 25 each, and field 5 of PetSkill is added. For example, 2, 3, 4, 4 and 100 give
        // 300+150+100+100+100 = 750, which is two stars.
        qualityNum = int.Parse(pd.PetMaxSkillBuf[pd.CurPetid - 1].Split('|')[5]) * 150 + int.Parse(pd.PetMaxSkillBuf[pd.CurPetid - 1].Split('|')[6]) * 50 + int.Parse(pd.PetMaxSkillBuf[pd.CurPetid - 1].Split('|')[PetSkill1]) * 25 + int.Parse(pd.PetMaxSkillBuf[pd.CurPetid - 1].Split('|')[PetSkill2]) * 25 + int.Parse(pd.PetSkill[pd.CurPetid-1].Split('|')[5]);
        if (qualityNum > 0 && qualityNum <= 500)
        {
            StarNum = 1;
        }
        else if (qualityNum > 500 && qualityNum <= 1000)
        {
            StarNum = 2;
        }
        else if (qualityNum > 1000 && qualityNum <= 1600)
        {
            StarNum = 3;
        }
        else if (qualityNum > 1600 && qualityNum <= 2100)
        {
            StarNum = 4;
        }
        else if (qualityNum > 2100 && qualityNum <= 2600)
        {
            StarNum = 5;
        }
        else if (qualityNum > 2600 && qualityNum <= 3150)
        {
            StarNum = 6;
        }
        else if (qualityNum > 3150 && qualityNum <= 3600)
        {
            StarNum = 7;
        }
        else if (qualityNum > 3600)
        {
            StarNum = 8;
        }
        // ScoreId is a 0-based position: with 3 stars, positions 0–2 show and 3 up hide. A score
        // of 0 or less leaves StarNum unchanged.
        if (ScoreId > StarNum - 1)
        {
            starImage.Hide();
        }
        else
        {
            starImage.Show();
        }

    }
    protected override void OnShow()
    {
        base.OnShow();
        // The ids are 1-based, so subtracting one gives field indexes.
        PetSkill1 = int.Parse(pd.PetSkillId[pd.CurPetid - 1].Split('|')[0]) - 1;
        PetSkill2 = int.Parse(pd.PetSkillId[pd.CurPetid - 1].Split('|')[1]) - 1;       
    }
    protected override void OnHide()
    {
        base.OnHide();
    }

}
