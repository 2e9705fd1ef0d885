/// <summary>
/// 回调参数表: Timer 回调和 MonoCoroutine 带的参数
/// </summary>
public class ParamTable
{
}
