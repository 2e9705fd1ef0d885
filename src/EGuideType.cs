/// <summary>
/// 新手引导步骤。RCGuidePanel 按声明顺序为除 None 外的每一项建一个 "Section/名字" 节点，
/// 再用 (int) 值取该列表，所以其它项从 0 连续编号，None 放在最后
/// </summary>
public enum EGuideType
{
    Main,
    Egg,
    EggIncubation,
    GetBox,
    victorypanel,
    Home,
    HomeBuy,
    HomeClose,
    Right,
    Left,
    Up,
    Down,
    TaskTarget,
    TaskProcess,
    TaskAward,
    MonsterHit,
    BossUp,
    BossAim,
    FinalKill,
    None,
}
