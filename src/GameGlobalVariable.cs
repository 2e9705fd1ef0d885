using UnityEngine;

/// <summary>
/// 全局开关: 弯曲世界的 shader 参数
/// </summary>
public static class GameGlobalVariable
{
    //0 = 复位到零, 1 = 复位到 Curve_Init
    public static int CurveEditor = 0;
    //1 = 只读配置里的 x, 其余取 Curve_Init
    public static int LockV3 = 0;
    public static Vector4 Curve_Init = Vector4.zero;
}
