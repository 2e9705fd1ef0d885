/*
 * Inspector-set per-object settings: a data string, a start distance and a step-time flag.
 */
using UnityEngine;

public class BaseBase : MonoBehaviour
{
	public string BaseData = "0";

	public float PropStartDis = 60f;

	public bool UseStepTime;

	public BaseBase()
	{
	}
}
