using UnityEngine;

public enum UnitState
{
    /// <summary>
    /// Dead is implicitly 1, the value right after None.
    /// </summary>
    None = 0,
    Dead,    //死亡状态
    Idle,    //待机状态
    Fire,    //开火状态
    Sleep,   //休眠状态
}
