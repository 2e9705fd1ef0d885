// Stand-in for iTweenPath (the path editor companion of the iTween asset-store plug-in): named node lists that iTween.MoveTo follows.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";

	// 路径节点（世界坐标）
	public List<Vector3> nodes = new List<Vector3>();

	private static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable()
	{
		paths[pathName.ToLower()] = this;
	}

	void OnDisable()
	{
		iTweenPath path;
		if (paths.TryGetValue(pathName.ToLower(), out path) && path == this)
		{
			paths.Remove(pathName.ToLower());
		}
	}

	/// <summary>
	/// 按名字（不分大小写）取一条已激活路径的节点；没有时返回 null
	/// </summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (requestedName != null && paths.TryGetValue(requestedName.ToLower(), out path))
		{
			return path.nodes.ToArray();
		}
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}
