/*
 * Button badge modes valued 1 to 3, so a default 0 matches none of them.
 */
using UnityEngine;


//是用来采用区分各种按钮的显示信息类型
 public enum UIButtonDotMode 
{
	Using = 1,
	Get = 2,
	Stronger = 3
}
