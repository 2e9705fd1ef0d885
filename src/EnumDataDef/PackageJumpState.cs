/*
 * Normal is 0, the default, and GameOver is 1.
 */
namespace EnumDataDef
{
    public enum PackageJumpState
    {
        Normal,      //平时状态
        GameOver     //失败出现
    }
}
