/*
 * Holds one dialog record, its text content and an integer type, and fileName gives its data path.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using JsonFx.Json;

public class CJDialogData : ConfigDataT<CJDialogData>
{
    public static readonly string fileName = "Data/XML/CJXML/CJDialogData";

    public string content { get; set; }
    public int type { get; set; }
}
