/// <summary>
/// 物体所在的层 (gameObject.layer). 数值是层号: 代码里的射线遮罩直接写了这些层号,
/// 角色 12 (Layer_Player), 地面 13, 落地检测 4|13|18|20|22 即 Water, Ground, Obstacle, Magma, TriggerGround
/// </summary>
public enum LayerType
{
    Water = 4,
    Player = 12,
    Ground = 13,
    Movezone = 16,
    RocketFrame = 17,
    Obstacle = 18,
    Magma = 20,
    TriggerGround = 22,
}
