using UnityEngine;

public enum MonsterBehaviour
{
    /// <summary>
    /// Members carry no explicit values, so inserting one in the middle renumbers every member
    /// after it.
    /// </summary>
    None,        //无行为
    Stand,       //站立
    Idle,        //idle
    Run,         //跑动
    Die,         //死亡状态
    Scare,		 //吓一跳
}
