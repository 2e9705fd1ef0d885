namespace ObmeMex.TinyPNG
{
    /// <summary>
    /// 压缩图片的线程 (TinyPNGThreadCallback 的参数)
    /// </summary>
    public class TinyPngThread
    {
    }
}
