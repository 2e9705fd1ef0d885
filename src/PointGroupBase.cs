/*
 * Turns the authored local-space paths into world space on request. Each call builds new
 * PointClass objects, so callers can change the result without touching ListPointClass.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 路点道具上的路径组。ListPointClass 的点是相对本节点的局部坐标，GetPointList_Group 返回世界坐标的副本
/// </summary>
public class PointGroupBase : MonoBehaviour
{
	public List<PointClass> ListPointClass = new List<PointClass>();

	public List<PointClass> GetPointList_Group()
	{
		List<PointClass> list = new List<PointClass>();
		for (int i = 0; i < ListPointClass.Count; i++)
		{
			PointClass pc = new PointClass();
			pc.MarkPath = ListPointClass[i].MarkPath;
			pc.MarkDegree = ListPointClass[i].MarkDegree;
			for (int j = 0; j < ListPointClass[i].ListV3.Count; j++)
			{
				// TransformPoint uses this node's position, rotation and scale at the moment of
				// the call.
				pc.ListV3.Add(transform.TransformPoint(ListPointClass[i].ListV3[j]));
			}
			list.Add(pc);
		}
		return list;
	}
}
