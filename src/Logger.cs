using UnityEngine;

/// <summary>
/// 日志输出
/// </summary>
public static class Logger
{
	public static void Error(string message)
	{
		Debug.LogError(message);
	}
}
