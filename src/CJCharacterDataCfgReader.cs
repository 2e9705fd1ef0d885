/*
 * Holds one character's configuration record: its id and name, a list of integer IDs, an unlock
 * flag, string-keyed audio and UI-effect lookups, movement, jump, slide, rope, swimming and
 * elastic-wall tuning values, and string references for name, description and audio. The class
 * holds data only, with no behaviour of its own. The static fileName gives the data path for this
 * record type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using JsonFx.Json;

/// <summary>
/// Passing its own type to ConfigDataT ties the generic base to this record type.
/// </summary>
public class CJCharacterDataCfgReader : ConfigDataT<CJCharacterDataCfgReader>
{
    /// <summary>
    /// Being static and read-only, the path is shared by all records rather than held per instance.
    /// </summary>
    public static readonly string fileName = "Data/XML/CJXML/CJRoleData";

    public int id { get; set; }
    public string name { get; set; }
    public List<int> spillGigtID { get; set; }
    public bool unLock { get; set; }
    public Dictionary<string, string> audio { get; set; }
    public Dictionary<string, string> uiEffectNode { get; set; }

    public float accMaxTime { get; set; }
    public float fwdSpeed { get; set; }
    public float jmpPower { get; set; }
    public float elasticWallJmpPower { get; set; }
    public float jmpTotalTime { get; set; }
    /// <summary>
    /// This is an integer count, unlike the float timing and speed values around it.
    /// </summary>
    public int maxJmpTimes { get; set; }
    public float slideMaxTime { get; set; }
    public float slidefwdSpeed { get; set; }
    public int maxHp { get; set; }
    public float mfRopeSlideSpeed { get; set; }
    public float mfSwimmingRiseAccValue { get; set; }
    public float mfSwimmingRiseMaxValue { get; set; }
    public float mfSwimmingSinkAccValue { get; set; }
    public float mfSwimmingSinkMaxValue { get; set; }
    public float mfSwimmingSpeed { get; set; }
    public float mfElasticWallSlideSpeed { get; set; }

    public string namePath { get; set; }
    public string desPath { get; set; }
    public string showAudio { get; set; }

}
