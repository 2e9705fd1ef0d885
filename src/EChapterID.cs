/// <summary>
/// 章节ID，与 RCPlayerData.pCurSelectLevel 比较：0 和 99 是无尽模式
/// </summary>
public enum EChapterID
{
    Endless = 0,        //无尽模式
    EndlessLv2 = 99,    //无尽模式二
}
