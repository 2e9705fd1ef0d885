public enum TaskCalType
{
    None = 0,
    Monster = 1, //杀死X怪物
    CoinX = 2, //吃掉X金币
    Card = 3, //吃掉X卡片
    HitObstacleX = 4, //破坏X次障碍物
    Blowing = 5, //吹气球X次
    Shield = 6, //获得X次护盾
    Magnet = 7, //获得X次磁铁
    Fruit = 8, //吃掉X个水果
    
    /// <summary>
    /// The values are not in numeric order: Distance is 50 but Fly is 40. Look values up by name,
    /// not by position.
    /// </summary>
    Distance = 50,
    Fly = 40,
    Sprint = 80, //吃掉X个喷气背包
    BigBoll = 90, //X次变大营养团
    Cannon = 100, //累计乘坐X次大炮

    Boss = 110, //挑战BossX次
}
