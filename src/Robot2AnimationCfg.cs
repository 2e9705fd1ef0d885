//机器人2动画状态
using UnityEngine;

public static class Robot2AnimationCfg
{
    public const string Idle = "Idle";
    public const string Left = "Left";
    public const string Right = "Right";
    public const string Jump = "Jump";
    /// <summary>
    /// Back holds the "Left" state name and Forward holds "Right", so they play those same states.
    /// </summary>
    public const string Back="Left";            //向后退
    public const string Forward="Right";
}
