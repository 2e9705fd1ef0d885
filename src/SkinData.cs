/*
 * Config row for a skin: id, name string and an integer equip type.
 */
using UnityEngine;
using System.Xml.Serialization;

public class SkinData : ConfigDataT<SkinData>
{
    public static readonly string fileName = "Data/XML/SkinXML/SkinData";

    public int id { get; set; }
    public string pName { get; set; }
    public int pEquipType { get; set; }
}
