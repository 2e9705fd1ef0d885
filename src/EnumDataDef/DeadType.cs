/*
 * Three causes of death, with explicit values from 0 to 2.
 */
namespace EnumDataDef
{
    public enum DeadType
    {
        //“碰到怪物”死亡(前方撞击死亡)
        FrontColliderDead = 0,
        //跳到路面之外而死亡
        OutOfRoadDead = 1,
        //血量小于0死亡
        HpLessDead = 2,
    }
}
