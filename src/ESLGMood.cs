/// <summary>
/// Five moods with implicit values, from Happy at 0 to Bored at 4.
/// </summary>
public enum ESLGMood
{
    Happy,
    Normal,
    Dirty,
    Hungry,
    Bored,
}
