//角色状态调用场景
public enum UseInScope
{
    /// <summary>
    /// 0x00000001 is simply 1, and the enum carries no Flags attribute.
    /// </summary>
    UIScope = 0x00000001,
}
