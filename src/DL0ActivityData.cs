/*
 * Activity config row with a time, an int-to-int item map and a list of percentages.
 */
using System.Collections.Generic;

public class DL0ActivityData : ConfigDataT<DL0ActivityData>
{
    public static readonly string fileName = @"Data/XML/DLXML/DL0ActivityData";

    public int time { get; set; }

    public Dictionary<int, int> perGetItem { get; set; }

    public List<int> percentage { get; set; }
}
