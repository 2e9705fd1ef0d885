using UnityEngine;

/// <summary>
/// 游戏入口: 挂在启动物体上, 切换场景不销毁. 启动时读玩家存档和配置表, 建好界面管理,
/// 然后进入主界面状态. 普通类借它来跑协程 (GameInterface.Instance.StartCoroutine)
/// </summary>
public class GameInterface : MonoBehaviour
{
    public static GameInterface Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        //读玩家存档和编辑器配置表 (第一次取 Instance 时读), 其余配置表第一次用到时读
        RCPlayerData pd = RCPlayerData.Instance;
        CfgCollectorManager cfg = CfgCollectorManager.Instance;

        //倒计时 (体力, 箱子, 挑战) 在开始界面显示前先从存档接上
        ActivityOnlineCtl activity = MonoSingleton<ActivityOnlineCtl>.Instance;

        UIManager.Instance.Init();
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    void Update()
    {
        TimeManager.Instance.Update();
    }

    //退出时存档 (倒计时由 SystemCaller.exitData 每帧记进存档字段)
    void OnApplicationQuit()
    {
        RCPlayerData.Instance.Save();
    }
}
