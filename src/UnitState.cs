using UnityEngine;

public enum UnitState
{
    /// <summary>
    /// Dead is implicitly 1, the value right after None.
    /// </summary>
    None = 0,
    Dead,    //死亡状态
}
