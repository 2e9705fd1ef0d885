using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一条路点路径：ListV3 为路径点，MarkPath 为所在路线（-1 左，0 中，1 右），MarkDegree 为终点朝向角度
/// </summary>
[Serializable]
public class PointClass
{
	public List<Vector3> ListV3 = new List<Vector3>();

	public int MarkPath;

	public float MarkDegree;
}
