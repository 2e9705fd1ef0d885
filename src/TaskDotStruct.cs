/*
 * Plain data for one task entry: text fields, progress where -1 marks unset, button state and
 * index.
 */
using UnityEngine;

public class TaskDotStruct : AbstractStruct 
{
    public string Path;

    public string TaskIcon = string.Empty;

    public string TaskTip;

    public string GetProp;

    public string GetPropCount;

    // 当前进度
    public int ProcessCur = -1;

    // 目标进度
    public int ProcessMax = -1;

    public BtnState ButtonState;

    public int Index = 0;

}
