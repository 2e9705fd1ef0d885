/*
 * Level row keyed by level number: lock, unlock and current-max images, stars needed to pass,
 * award and score dictionaries, and a trial role.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡表, id 为关卡序号
/// </summary>
public class RCLevelData : ConfigDataT<RCLevelData>
{
    public static readonly string fileName = "Data/XML/RCXML/RCLevelData";

    public int id { get; set; }
    public string pLockImg { get; set; }
    public string pUnLockImg { get; set; }
    public string pCurMaxImg { get; set; }
    public int PassstarNum { get; set; }
    public Dictionary<int, int> pAward { get; set; }
    public Dictionary<int, int> pScore { get; set; }
    public int pTrialRole { get; set; }
}
