/*
 * Both getters go through ToWorld, which returns a new list of world points and leaves the
 * authored local lists unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 复活点道具上的位置表：ListPosition 为各路线上的复活位置，ListPoint 为整段路上的复活点；
/// 都是相对本节点的局部坐标，取出时转成世界坐标
/// </summary>
public class PositionBase : MonoBehaviour
{
	public List<Vector3> ListPosition = new List<Vector3>();

	public List<Vector3> ListPoint = new List<Vector3>();

	public List<Vector3> GetPositionList()
	{
		return ToWorld(ListPosition);
	}

	public List<Vector3> GetPositionList_Point()
	{
		return ToWorld(ListPoint);
	}

	private List<Vector3> ToWorld(List<Vector3> local)
	{
		List<Vector3> list = new List<Vector3>();
		for (int i = 0; i < local.Count; i++)
		{
			// Uses the transform at call time; an empty local list gives an empty result.
			list.Add(transform.TransformPoint(local[i]));
		}
		return list;
	}
}
