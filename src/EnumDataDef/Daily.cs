/*
 * Steps One to Seven take the values 0 to 6, then come Cycle at 7 and Flag at 8.
 */
namespace EnumDataDef
{
    //增长奖励
    public enum Daily
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,

        Cycle,
        Flag,
    }
}
