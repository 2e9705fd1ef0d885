/*
 * Callbacks a task listener receives: tasks set up one at a time or as a list, progress and
 * completion updates, and hiding, restoring or clearing the display.
 */
using System.Collections.Generic;

/// <summary>
/// 任务提示的监听者 (TaskCalManager 广播, 游戏界面显示)
/// </summary>
public interface ITaskCalNoise
{
    void OnTaskInitPoint(TaskCalData taskData);
    void OnTaskInitListPoint(List<TaskCalData> taskDataList);
    void OnTaskFinishPoint(TaskCalData taskData);
    void OnTaskCurPoint(TaskCalData taskData);
    void OnTaskHide();
    void OnTaskRestore();
    void OnTaskClean();
}
