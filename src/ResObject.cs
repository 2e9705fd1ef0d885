/// <summary>
/// 加载过的资源, Destroy 时释放
/// </summary>
public class ResObject
{
    public virtual void Destroy()
    {
    }
}
