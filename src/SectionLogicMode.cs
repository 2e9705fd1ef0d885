using UnityEngine;


public enum SectionLogicMode
{
	/// <summary>
	/// Normal is zero, so the default mode releases nothing extra.
	/// </summary>
	Normal,		//正常
	All 		//全部释放
}
