/*
 * Unit logic that turns on HP regeneration, starts with a shield of 10, and refreshes its final
 * values after every base update.
 */
using UnityEngine;

public class CLogic : UnitLogic
{
    protected override void InitData()
    {
        base.InitData();
        HpRegenCtl = true;
        curShield = 10f;
    }

    public override void LogicUpdate(float deltaTime, Vector3 pos, int state, int section)
    {
        base.LogicUpdate(deltaTime, pos, state, section);

        // 更新最终数值

        UpLogicData();
    }

}
