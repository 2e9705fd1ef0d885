/*
 * Tween directions: Reverse -1, Toggle 0, Forward 1 and Stop 2, so Toggle is the default.
 */
namespace UGUI.Tween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
        Stop = 2,
    }
}
