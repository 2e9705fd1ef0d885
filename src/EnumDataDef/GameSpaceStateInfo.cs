/*
 * Scene states Normol, BattleSpace and EndLessSpace, with implicit values 0 to 2.
 */
using EnumDataDef;

namespace EnumDataDef
{
    //游戏场景的状态信息（普通 战斗 无尽）
    public enum GameSpaceStateInfo
    {
        Normol,
        BattleSpace,

        EndLessSpace
    }

}
