using UnityEngine;

/// <summary>
/// 路面：每次铺设时打开起点触发器，并按天空样式显示外观。"Style" 节点下以样式号命名的子节点中只激活当前样式的那个；
/// 没有 "Style" 节点或没有该样式的子节点时保留预设体原样
/// </summary>
public class RoadBase : BaseBase
{
	private const string StyleNode = "Style";

	public void Init(int skyStyle)
	{
		// 池中取出的路面重新铺设：起点 RoadPoint 触发一次后会关掉自己的碰撞体，这里重新打开
		foreach (RoadPoint point in GetComponentsInChildren<RoadPoint>(true))
		{
			BoxCollider box = point.GetComponent<BoxCollider>();
			if (box != null)
			{
				box.enabled = true;
			}
		}
		Transform styles = transform.Find(StyleNode);
		if (styles == null)
		{
			return;
		}
		string styleName = skyStyle.ToString();
		if (styles.Find(styleName) == null)
		{
			return;
		}
		for (int i = 0; i < styles.childCount; i++)
		{
			Transform child = styles.GetChild(i);
			child.gameObject.SetActive(child.name == styleName);
		}
	}
}
