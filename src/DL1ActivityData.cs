/*
 * Activity config row whose prop id and count are kept as strings, alongside a type, a server prop
 * id and an item map.
 */
using System.Collections.Generic;

public class DL1ActivityData : ConfigDataT<DL1ActivityData>
{
    public static readonly string fileName = @"Data/XML/DLXML/DL1ActivityData";

    public string propId { get; set; }
    public string propNum { get; set; }

    public int type { get; set; }

    public int propServerId { get; set; }

    public Dictionary<int, int> getItem { get; set; }
}
