using System.Collections.Generic;

/// <summary>
/// 编辑器数据的约定
/// </summary>
public static class GameEditorData
{
    /// <summary>
    /// 单元ID 小于它的是路面 (3xxxx), 大于它的是道具 (4xxxx 起)
    /// </summary>
    public static string RoadDetailMaxID = "40000";

    /// <summary>
    /// 将 "a|b|c" 转为 a, b, c
    /// </summary>
    public static IEnumerable<string> GetGrammar(string str)
    {
        return str.Split('|');
    }
}
