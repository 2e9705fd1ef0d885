/*
 * A single shared flag for the road finish point. SetFinishPoint raises it, GetFinishPoint reads
 * it, and InitFinishPoint and CleanFinishPoint both lower it. The lock covers only creating the
 * instance.
 */
using UnityEngine;

public class RoadCalManager
{
    private static readonly object MLock = new object();

    private static RoadCalManager _instance = null;

    public static RoadCalManager Instance
    {
        get
        {
            lock (MLock)
            {
                return _instance ?? (_instance = new RoadCalManager());
            }
        }
    }

    private bool _roadFinishFlag = false;

    public void InitFinishPoint()
    {
        _roadFinishFlag = false;
    }

    public bool GetFinishPoint()
    {
        return _roadFinishFlag;
    }

    public void SetFinishPoint()
    {
        _roadFinishFlag = true;
    }

    public void CleanFinishPoint()
    {
        _roadFinishFlag = false;
    }

}
