//UI按钮音效
public enum EAudio_UIBtn
{
    /// <summary>
    /// None at 0 is the default; Button and Button2 are 1 and 2.
    /// </summary>
    None = 0,
    Button = 1,
    Button2 = 2,
}
