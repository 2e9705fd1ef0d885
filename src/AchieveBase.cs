using System.Collections.Generic;

/// <summary>
/// 一种成就的进度: pAchieveProcess 是累计值, RCAchieveData.taskTargetCount 按档位 (0起) 给目标值,
/// subTaskCount 把档位分成若干段 (段号即 rank). pStatue 每档一个字符, '1' 为已领奖.
/// 是一份拷贝, 改完用 RCPlayerData.SetAchieveBase 写回
/// </summary>
public class AchieveBase
{
    public int pAchieveType;
    public int pAchieveProcess;
    public string pStatue;

    public AchieveBase(int achieveType, int process, string statue)
    {
        pAchieveType = achieveType;
        pAchieveProcess = process;
        pStatue = statue;
    }

    /// <summary>
    /// 最后达成的档位落在第几段 (0起); 一档未达成时为 -1
    /// </summary>
    public int GetCurRank()
    {
        RCAchieveData data = ConfigDataT<RCAchieveData>.dataMap[pAchieveType];
        int reached = 0;
        while (reached < data.taskTargetCount.Count && pAchieveProcess >= data.taskTargetCount[reached])
        {
            reached++;
        }
        int count = 0;
        for (int i = 0; i < data.subTaskCount.Count; i++)
        {
            if (reached <= count)
            {
                return i - 1;
            }
            count += data.subTaskCount[i];
        }
        return data.subTaskCount.Count - 1;
    }

    /// <summary>
    /// 该档的奖励是否已领
    /// </summary>
    public bool GetStatue(int id)
    {
        return id < pStatue.Length && pStatue[id] == '1';
    }

    public void SetStatue(int id)
    {
        char[] statue = pStatue.PadRight(id + 1, '0').ToCharArray();
        statue[id] = '1';
        pStatue = new string(statue);
    }
}
