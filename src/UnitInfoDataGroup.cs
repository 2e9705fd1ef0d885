using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一组道具: 组的位置/旋转/缩放 ("x|y|z") 加上组内各单元 (相对于组摆放).
/// ID 为所属单元(UnitInfoDetail)的ID, Group 为组号
/// </summary>
public class UnitInfoDataGroup
{
    public string ID;
    public string Group;
    public string Position;
    public string Rotation;
    public string Scale;

    /// <summary>
    /// Each entry's transform is placed relative to the group's.
    /// </summary>
    public List<UnitInfoData> Data = new List<UnitInfoData>();

    private Vector3 mPosition;
    private Vector3 mRotation;
    private Vector3 mScale;

    /// <summary>
    /// Parses only the group's own transform. Entries in Data need their own Init.
    /// </summary>
    public void Init()
    {
        mPosition = UnitInfoData.StringToVector3(Position);
        mRotation = UnitInfoData.StringToVector3(Rotation);
        mScale = UnitInfoData.StringToVector3(Scale);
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
}
