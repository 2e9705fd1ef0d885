using UnityEngine;

public enum Robot2Behaviour
{
    /// <summary>
    /// Implicit numbering: None is 0 and Die is 9. Adding a member before Die changes Die's number.
    /// </summary>
    None,
    Idle,           //站立
    Left,           //左右看下，随机选择一个疯狂捣乱
    Right,
    Jump,           //跳跃
    JumpLeft,       //操作左右摇杆
    JumpRight,
    Back,		    //向后退
    Forward,		//向前进
    Die,

}
