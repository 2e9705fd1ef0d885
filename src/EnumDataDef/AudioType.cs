/*
 * The same two categories as the global AudioType, but as a separate type inside EnumDataDef.
 */
namespace EnumDataDef
{
    public enum AudioType
    {
        BgMusic,
        Sound,
    }
}
