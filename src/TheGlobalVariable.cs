/// <summary>
/// Holds one shared, changeable static height value that starts at 1000.
/// </summary>
public static class TheGlobalVariable
{
    public static int SpaceHeight = 1000;
}
