/*
 * Config row with a search id, an int-to-int reward map, title and art ids as strings, and a list
 * of item ids to show.
 */
using System.Collections.Generic;

public class DL7DaysData : ConfigDataT<DL7DaysData>
{
    public static readonly string fileName = @"Data/XML/DLXML/DL7DaysData";
    
    public int searchID{ get; set; }
    
    public Dictionary<int,int> reward { get; set; }

    public string titleId { get; set; }

    public string artId { get; set; }

    public List<int> showGetItem { get; set; }
}
