/// <summary>
/// 角色和摄像机使用的特效名（Prefabs/Effects_WuLinHd/ 下的预设体）。SEHEffectManage.AdvanceResLoad
/// 用反射读取这里的每个公共静态字段并预加载，所以只能放字段
/// </summary>
public class EffectNameDef
{
	/// <summary>
	/// Each string is spelled exactly like its field name, and the preload reads these values, so a
	/// new effect needs a public static string field with the asset's exact name.
	/// </summary>
	public const string EScene_02_040_Up = "EScene_02_040_Up";     //跳跃
	public const string EScene_02_041 = "EScene_02_041";           //下滑
	public const string EScene_02_040 = "EScene_02_040";           //落地
	public const string EScene_01_034_1 = "EScene_01_034_1";       //引导无敌护盾
	public const string EScene_01_034 = "EScene_01_034";           //护盾
	public const string EScene_01_002 = "EScene_01_002";           //加速
	public const string EScene_01_033 = "EScene_01_033";           //磁铁
	public const string EScene_01_040 = "EScene_01_040";           //冲锋
	public const string EScene_01_035 = "EScene_01_035";           //二段跳
	public const string EScene_01_030 = "EScene_01_030";           //角色受击
	/// <summary>
	/// Escene_02_017, Escene_01_021 and Escene_02_030 begin "Escene" in lowercase, unlike their
	/// neighbours; the strings must stay as written because they name assets.
	/// </summary>
	public const string Escene_02_017 = "Escene_02_017";           //障碍爆炸
	public const string EScene_01_001 = "EScene_01_001";           //吃金币
	public const string Escene_01_021 = "Escene_01_021";           //机器人金币
	public const string Escene_02_030 = "Escene_02_030";           //机器人
	public const string ES_jiaoyin_test = "ES_jiaoyin_test";       //脚印
	public const string EUI_00_01 = "EUI_00_01";                   //速度线
	public const string EUI_00_02 = "EUI_00_02";
	public const string EUI_00_03 = "EUI_00_03";
	public const string EUI_00_04 = "EUI_00_04";
}
