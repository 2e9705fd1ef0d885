/// <summary>
/// Game mode kinds: None is 0, the default, and Endless is 1.
/// </summary>
public enum EModeType
{
    None = 0,
    Endless = 1,
}
