/*
 * Section kinds; SectionStateID gives Space and Award the explicit ids 91 and 92.
 */
using UnityEngine;

public enum SectionState
{
    Common,     //常规地带
    Space,	    //boss或者小怪物区域
    Award,		//奖励影子区
}

public enum SectionStateID
{
    Space = 91,
    Award = 92,
}
