using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 生成一组物品（金币、飞弹路径点）的摆放位置
/// </summary>
public static class ItemSpawnerHelper
{
	public enum AlignMode
	{
		HalfCircle,     //抛物线弧：向前 distance，最高 height
	}

	/// <summary>
	/// 以 origin 为起点生成 count 个点。HalfCircle：一个在 gravity 下抛出、向前飞 distance、最高 height 的
	/// 抛物线，按飞行时间均分取点；整体再乘 scale、按 angle 旋转；返回从第 startIndex 个点开始的点
	/// </summary>
	public static List<Vector3> GenerateGoldPositions(AlignMode mode, Vector3 origin, int count, float height, float scale, float distance, float gravity, Vector3 angle, int startIndex)
	{
		List<Vector3> list = new List<Vector3>();
		Quaternion rot = Quaternion.Euler(angle);
		// 竖直初速度使最高点为 height，飞行时间 T 内向前匀速走完 distance
		float vy = Mathf.Sqrt(2f * gravity * height);
		float flyTime = 2f * vy / gravity;
		for (int i = startIndex; i < count; i++)
		{
			float t = count > 1 ? flyTime * i / (count - 1) : 0f;
			Vector3 p = Vector3.zero;
			switch (mode)
			{
				case AlignMode.HalfCircle:
					p = new Vector3(0f, vy * t - 0.5f * gravity * t * t, distance * t / flyTime);
					break;
			}
			list.Add(origin + rot * (p * scale));
		}
		return list;
	}
}
