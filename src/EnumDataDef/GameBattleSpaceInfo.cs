/*
 * Battle space contents: CommonMonster is 0 and ChallengeBoss is 1.
 */
namespace EnumDataDef
{
    //游戏战斗场景的信息（普通怪物，挑战怪物）
    public enum GameBattleSpaceInfo
    {
        CommonMonster,

        ChallengeBoss

    }

}
