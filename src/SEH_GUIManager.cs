/// <summary>
/// 旧的界面管理器, 复活界面以 GUIManager 的别名引用它
/// </summary>
public class SEH_GUIManager
{
}
