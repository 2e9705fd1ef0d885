/*
 * Activity config row holding art and base-map ids as strings, an egg requirement, a type, a
 * server prop id and an item map.
 */
using System.Collections.Generic;

public class DL2ActivityData : ConfigDataT<DL2ActivityData>
{
    public static readonly string fileName = @"Data/XML/DLXML/DL2ActivityData";

    public string artId { get; set; }
    public string baseMapId { get; set; }
    public int needEgg { get; set; }

    public int type { get; set; }

    public int propServerId { get; set; }

    public Dictionary<int, int> getItem { get; set; }
}
