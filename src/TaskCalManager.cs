/*
 * Tracks progress of in-map tasks and reports it to listeners. TaskPropLogic reads a task config
 * row and starts either one task or a set of tasks through InitTask or InitTaskMany, which refill
 * two parallel lists: the active type ids and one TaskCalData per task. Collision then adds counts
 * to the first unfinished task of a matching type and broadcasts progress or completion to every
 * ITaskCalNoise in _notifyList. _isTasking blocks a second start until a task finishes,
 * SetFinishInfo or UnRegisterNotify runs, or CleanTaskInfo resets everything, and _isInSpace
 * pauses counting.
 */
using System.Collections.Generic;

/// <summary>
/// One tracked task: Collision raises TaskCurData toward TaskMaxData for the matching TaskTypeId
/// and sets TaskFinishFlag once it is reached; listeners receive these same objects, so they see
/// the later changes.
/// </summary>
public class TaskCalData
{
    public int TaskTypeId;
    public int TaskCurData;
    public int TaskMaxData;
    public bool TaskFinishFlag;
    public int TaskOffsetData;
    public int TaskRewardID;
}

//任务管理器:只有需要是任务模式的地图才计算，其他地图均为无效
//这个任务是根据每次碰撞生成并销毁的数据，其中判定的关口则一次性执行，后续清理，所以采取时间换取空间的原则
//同时外部的判定逻辑前置同时独立计算，而不是通过反射等，增加逻辑清晰度。

public class TaskCalManager
{
    /// <summary>
    /// Guards only the lazy creation in Instance; none of the task methods take this lock.
    /// </summary>
    private static readonly object MLock = new object();
    private static TaskCalManager _instance = null;

    public static TaskCalManager Instance
    {
        get
        {
            lock (MLock)
            {
                return _instance ?? (_instance = new TaskCalManager());
            }
        }
    }

    /// <summary>
    /// Type ids of the current tasks, cleared and filled together with _taskManagerData so
    /// Collision can reject an unrelated type with one Contains call before scanning.
    /// </summary>
    private List<int> _taskManagerIdList = new List<int>();
    private List<TaskCalData> _taskManagerData = new List<TaskCalData>();

    //初始化任务获取的数据
    private TaskCalData _taskCalDataInit;

    /// <summary>
    /// Listeners told about task start, progress, finish, hide, restore and clean; each broadcast
    /// is wrapped in BeginNotify and EndNotify.
    /// </summary>
    private NotifyList<ITaskCalNoise> _notifyList = new NotifyList<ITaskCalNoise>();
    /// <summary>
    /// Set by InitTask or InitTaskMany and cleared when any task finishes, or by SetFinishInfo,
    /// CleanTaskInfo or UnRegisterNotify; while it is true, further starts are ignored.
    /// </summary>
    private bool _isTasking;
    /// <summary>
    /// While true, Collision drops every count; only the property setter and CleanTaskInfo change
    /// it.
    /// </summary>
    private bool _isInSpace;

    public bool pIsTasking
    {
        get { return _isTasking; }
    }

    public bool pIsInSpace
    {
        get { return _isInSpace; }
        set { _isInSpace = value; }
    }

    public void RegisterNotify(ITaskCalNoise listener)
    {
        _notifyList.AddListener(listener);
    }

    public void UnRegisterNotify(ITaskCalNoise listener)
    {
        // Removing a listener also clears _isTasking, so a later TaskPropLogic can start new tasks
        // even though the current lists stay in place until that start clears them.
        _isTasking = false;
        _notifyList.RemoveListener(listener);
    }

    /// <summary>
    /// 开启对应关口任务：使用了复合方式开启任务
    /// </summary>
    /// <param name="baseData">ID值</param>
    public void TaskPropLogic(int baseData, int pSection)
    {
        // The config row is looked up by the id's decimal text, so id 12 uses the key "12".
        TaskIDData taskIDdata = CfgCollectorManager.Instance.pTaskIDEditor[baseData.ToString()];

        // Flags are compared as the strings "0" and "1": both "0" gives a single task, UseCompound
        // "1" wins even when UseMany is also "1", and any other combination starts nothing.
        if (taskIDdata.UseCompound.Equals("0") && taskIDdata.UseMany.Equals("0"))
        {
            InitTask((TaskCalType) int.Parse(taskIDdata.TaskStyle), int.Parse(taskIDdata.TaskCount),
                int.Parse(taskIDdata.TaskReward));
        }
        else if (taskIDdata.UseCompound.Equals("1"))
        {
            // The three '|'-separated fields are read at the same index, so one random index picks
            // a matching type, count and reward; for example, style "3|5", count "10|20" and
            // reward "7|8" with index 1 give type 5 needing 20 with reward 8, so the fields need
            // the same number of entries.
            List<string> taskIdList = new List<string>(taskIDdata.CompoundStyle.Split('|'));
            List<string> taskCountList = new List<string>(taskIDdata.CompoundCount.Split('|'));
            List<string> taskRewardList = new List<string>(taskIDdata.CompoundReward.Split('|'));

            // The result indexes all three lists directly, so it has to fall inside the shortest
            // of them.
            int rnd = RandomHelper.GetRandom(taskIdList.Count);

            InitTask((TaskCalType) int.Parse(taskIdList[rnd]), int.Parse(taskCountList[rnd]),
                int.Parse(taskRewardList[rnd]));
        }
        else if (taskIDdata.UseMany.Equals("1"))
        {
            InitTaskMany(taskIDdata);
        }
    }

    //根据关口提供TaskType类型和数目
    private void InitTask(TaskCalType taskId, int taskMax, int taskRewardID)
    {
        // A start while tasks are running is dropped, not queued.
        if (_isTasking)
        {
            return;
        }

        // The flag is raised and the lists emptied before the zero check, so type 0 leaves
        // _isTasking true with no tasks and no notification until something clears the flag.
        _isTasking = true;
        _taskManagerIdList.Clear();
        _taskManagerData.Clear();

        if (taskId == 0)
        {
            return;
        }

        _taskManagerIdList.Add((int) taskId);
        TaskCalData taskData = new TaskCalData();
        taskData.TaskTypeId = (int) taskId;
        taskData.TaskCurData = 0;
        taskData.TaskMaxData = taskMax;
        taskData.TaskRewardID = taskRewardID;
        taskData.TaskFinishFlag = false;

        _taskManagerData.Add(taskData);

        // Keeps the single task here; InitTaskMany does not write this field.
        _taskCalDataInit = taskData;
        TaskInitPoint(_taskCalDataInit);
    }

    private void InitTaskMany(TaskIDData manyData)
    {
        if (_isTasking)
        {
            return;
        }

        _isTasking = true;
        _taskManagerIdList.Clear();
        _taskManagerData.Clear();

        // Entry i of each '|' field forms task i; unlike InitTask there is no zero-type check, and
        // a count or reward field with fewer entries than the style field throws when indexed.
        List<string> taskIdList = new List<string>(manyData.ManyStyle.Split('|'));
        List<string> taskCountList = new List<string>(manyData.ManyCount.Split('|'));
        List<string> taskRewardList = new List<string>(manyData.ManyReward.Split('|'));

        for (int i = 0; i < taskIdList.Count; i++)
        {
            _taskManagerIdList.Add(int.Parse(taskIdList[i]));
            TaskCalData taskData = new TaskCalData();
            taskData.TaskTypeId = int.Parse(taskIdList[i]);
            taskData.TaskCurData = 0;
            taskData.TaskMaxData = int.Parse(taskCountList[i]);
            taskData.TaskFinishFlag = false;
            taskData.TaskRewardID = int.Parse(taskRewardList[i]);
            _taskManagerData.Add(taskData);
        }

        // Listeners get the live list, whose objects Collision later updates in place.
        TaskInitListPoint(_taskManagerData);
    }

    /// <summary>
    /// 清空任务信息
    /// </summary>
    public void CleanTaskInfo()
    {
        // Listeners are told before the lists are emptied.
        SetTaskClean();
        _taskManagerIdList.Clear();
        _taskManagerData.Clear();

        _isTasking = false;
        _isInSpace = false;
    }


    /// <summary>
    /// 获取ID判定方式
    /// int 数据为具体的数值，后续可以扩展成其他的数据动态更新
    /// </summary>
    /// <param name="taskType">类型</param>
    /// <param name="num">数字</param>
    public void Collision(TaskCalType taskType, int num = 1)
    {
        //休闲环节这时候就没有必要再监视了
        if (_isInSpace)
        {
            return;
        }
        //杀死类型的id集合
        int type = (int) taskType;
        // Only the first unfinished task with this type advances on each call, by num (default 1);
        // with a max of 3, num 2 gives 2 and a progress notice, then a second num 2 gives 4, which
        // reaches 3, so the task finishes.
        if (_taskManagerIdList.Contains(type))
        {
            foreach (var info in _taskManagerData)
            {
                if (info.TaskTypeId == type && !info.TaskFinishFlag)
                {
                    info.TaskCurData += num;
                    // Using >= lets an overshoot finish the task; the count is not trimmed to the
                    // max.
                    if (info.TaskCurData >= info.TaskMaxData)
                    {
                        info.TaskFinishFlag = true;
                        TaskFinishPoint(info);
                        // Any single finish clears _isTasking, even when other tasks from
                        // InitTaskMany are still open, and those keep counting.
                        _isTasking = false;
                    }
                    else
                    {
                        TaskCurPoint(info);
                    }

                    // Stopping after one task keeps a count from being applied to two tasks of the
                    // same type.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 设置当前任务信息
    /// </summary>
    public void SetFinishInfo(TaskCalData taskData)
    {
        // Marks the given task finished and ends tasking without notifying listeners, and does not
        // check that the task is in the current list.
        taskData.TaskFinishFlag = true;
        _isTasking = false;
    }

    /// <summary>
    /// 初始化任务提示点
    /// </summary>
    private void TaskInitPoint(TaskCalData taskData)
    {
        // Every broadcast below has the same shape: BeginNotify, call each listener by index, then
        // EndNotify.
        _notifyList.BeginNotify();
        for (int i = 0; i < _notifyList.Count; i++)
        {
            _notifyList[i].OnTaskInitPoint(taskData);
        }

        _notifyList.EndNotify();
    }

    private void TaskInitListPoint(List<TaskCalData> taskDataList)
    {
        _notifyList.BeginNotify();
        for (int i = 0; i < _notifyList.Count; i++)
        {
            _notifyList[i].OnTaskInitListPoint(taskDataList);
        }

        _notifyList.EndNotify();
    }

    /// <summary>
    /// 任务消息完成发送
    /// </summary>
    private void TaskFinishPoint(TaskCalData taskData)
    {
        _notifyList.BeginNotify();
        for (int i = 0; i < _notifyList.Count; i++)
        {
            _notifyList[i].OnTaskFinishPoint(taskData);
        }

        _notifyList.EndNotify();
    }

    /// <summary>
    /// 任务消息提示发送
    /// </summary>
    private void TaskCurPoint(TaskCalData taskData)
    {
        _notifyList.BeginNotify();
        for (int i = 0; i < _notifyList.Count; i++)
        {
            _notifyList[i].OnTaskCurPoint(taskData);
        }

        _notifyList.EndNotify();
    }

    /// <summary>
    /// 任务节点隐藏
    /// </summary>
    public void SetTaskHide()
    {
        // Hide and restore only relay to listeners; no task state changes here.
        _notifyList.BeginNotify();
        for (int i = 0; i < _notifyList.Count; i++)
        {
            _notifyList[i].OnTaskHide();
        }

        _notifyList.EndNotify();
    }

    /// <summary>
    /// 任务节点恢复
    /// </summary>
    public void SetTaskRestore()
    {
        _notifyList.BeginNotify();
        for (int i = 0; i < _notifyList.Count; i++)
        {
            _notifyList[i].OnTaskRestore();
        }

        _notifyList.EndNotify();
    }

    /// <summary>
    /// 任务清理提示
    /// </summary>
    private void SetTaskClean()
    {
        // Only CleanTaskInfo calls this.
        _notifyList.BeginNotify();
        for (int i = 0; i < _notifyList.Count; i++)
        {
            _notifyList[i].OnTaskClean();
        }

        _notifyList.EndNotify();
    }
}
