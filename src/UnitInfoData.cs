using UnityEngine;

/// <summary>
/// 路段单元表的一行: 一个路面或道具. CID 小于 GameEditorData.RoadDetailMaxID 的是路面, 大于的是道具.
/// ID 为所属单元(UnitInfoDetail)的ID, Group 不为空时属于该组 (UnitInfoDataGroup).
/// Position/Rotation/Scale 为 "x|y|z", Init 时解析
/// </summary>
public class UnitInfoData
{
    public string ID;
    public string Group;
    public string CID;
    public string BaseData;
    public string Position;
    public string Rotation;
    public string Scale;

    private Vector3 mPosition;
    private Vector3 mRotation;
    private Vector3 mScale;

    public void Init()
    {
        // Init must run before the getters. Until then they return Vector3.zero.
        mPosition = StringToVector3(Position);
        mRotation = StringToVector3(Rotation);
        mScale = StringToVector3(Scale);
    }

    public Vector3 GetPosition()
    {
        return mPosition;
    }

    public Vector3 GetRotation()
    {
        return mRotation;
    }

    public Vector3 GetScale()
    {
        return mScale;
    }

    public static Vector3 StringToVector3(string str)
    {
        // Needs at least three '|' parts; extra parts are ignored and fewer throw. The invariant
        // culture parses "1.5|0|2" the same on locales that use a decimal comma.
        string[] temp = str.Split('|');
        return new Vector3(float.Parse(temp[0], System.Globalization.CultureInfo.InvariantCulture),
            float.Parse(temp[1], System.Globalization.CultureInfo.InvariantCulture),
            float.Parse(temp[2], System.Globalization.CultureInfo.InvariantCulture));
    }
}
