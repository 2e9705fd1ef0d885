/// <summary>
/// 天空盒: 记录当前的天空样式, 天空贴图和高度 (道路按样式换贴图, 太空段抬高天空)
/// </summary>
public class SkyBoxLogic : SingletonNoMono<SkyBoxLogic>
{
    //特殊天空 (奖励段) 用的样式
    private const int SPECAIL_STYLE = -1;

    private int mSkyStyle = 0;
    /// <summary>
    /// Style to return to: SetSky sets it along with the current style, SetSkySpecail copies the
    /// current style here before switching to -1, and SetSkyRestore copies it back.
    /// </summary>
    private int mSaveStyle = 0;
    private int mSkyMap = 0;
    private int mBeginSkyMap = 0;
    private int mSkyHeight = 0;

    /// <summary>
    /// Resets style, saved style and height to 0 but keeps the sky map, which only SetSkyInit
    /// clears.
    /// </summary>
    public void SkyPrepareInit()
    {
        mSkyStyle = 0;
        mSaveStyle = 0;
        mSkyHeight = 0;
    }

    public void SetSkyInit()
    {
        mSkyMap = 0;
    }

    /// <summary>
    /// 关卡开始时的天空贴图, RestoreSkyMapToBegin 回到它
    /// </summary>
    public void SetSkyMap_Begin(int map)
    {
        // Keeping both lets RestoreSkyMapToBegin undo any later SetSkyMap calls.
        mBeginSkyMap = map;
        mSkyMap = map;
    }

    /// <summary>
    /// 换天空贴图; isFade 为渐变过渡 (没有渲染, 只记下贴图)
    /// </summary>
    public void SetSkyMap(int map, bool isFade)
    {
        mSkyMap = map;
    }

    public void RestoreSkyMapToBegin()
    {
        mSkyMap = mBeginSkyMap;
    }

    public void SetSkyHeight(int height)
    {
        mSkyHeight = height;
    }

    public void SetSky(int style)
    {
        mSkyStyle = style;
        mSaveStyle = style;
    }

    public void SetSkySpecail()
    {
        mSaveStyle = mSkyStyle;
        mSkyStyle = SPECAIL_STYLE;
    }

    public void SetSkyRestore()
    {
        // For example, SetSky(2) then SetSkySpecail gives -1, and this brings back 2.
        mSkyStyle = mSaveStyle;
    }

    /// <summary>
    /// 当前天空样式, 新建的道路按它换外观
    /// </summary>
    public int GetSkyStyle()
    {
        return mSkyStyle;
    }
}
