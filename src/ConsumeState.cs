/// <summary>
/// 道具动画读取的角色状态位，数值是 RoleSkills 中同一技能的位号（state &gt;&gt; 数值 &amp; 1）
/// </summary>
public enum ConsumeState
{
    Type_Magnet = 1,        //磁铁 RoleSkills.Magent
    Type_DoubleSize = 3,    //金币加倍时变大 RoleSkills.Coin_X2
    Type_AniStop = 8,       //停止动画 RoleSkills.Stop
}
