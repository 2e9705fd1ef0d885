/*
 * Holds an empty virtual Init and a helper that splits a string on '|' and parses its first four
 * parts into a Vector4.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RCLightMap : MonoBehaviour
{
    const string PartName = "TTM_kc_Scenes_1";
    Dictionary<string, SEHLightMapParent> m_dicLightMapData;

    public virtual void Init()
    {

    }

    private Vector4 StringToVector4(string _pos)
    {
        string[] tempPos = _pos.Split(new char[] { '|' });
        return new Vector4(float.Parse(tempPos[0]), float.Parse(tempPos[1]), float.Parse(tempPos[2]), float.Parse(tempPos[3]));
    }
}
