using System.Collections;
using UnityEngine;

/// <summary>
/// 主界面状态: 载入主界面场景 (Resources "Scene/MainScene", 场景相机等), 载完后显示
/// 主场景和开始界面. 关卡也在这个状态里进行 (开始游戏不另外加载场景), 退出关卡时重新进入本状态
/// </summary>
public class GSMain : GameState
{
    private const string MAINSCENE_PATH = "Scene/MainScene";

    private GameObject mMainScene;

    public GSMain()
    {
        pGameMode = EGameMode.NormalGame;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        mMainScene = Object.Instantiate(Resources.Load<GameObject>(MAINSCENE_PATH)) as GameObject;
        mMainScene.name = "MainScene";
        GameInterface.Instance.StartCoroutine(LoadScene());
    }

    public override void OnExit()
    {
        base.OnExit();
        Object.Destroy(mMainScene);
    }

    /// <summary>
    /// 等场景物体醒来 (一帧), 再显示界面
    /// </summary>
    private IEnumerator LoadScene()
    {
        yield return null;
        FinishLoadingScene();
    }

    /// <summary>
    /// 显示主场景和开始界面; 老玩家由开始界面直接转到主界面. 从关卡结算回来时也走这里
    /// </summary>
    public override void FinishLoadingScene()
    {
        RCMainScene mainScene = CreateAndGetUIPage<RCMainScene>();
        if (mainScene != null)
        {
            mainScene.Reset();
            mainScene.Show();
        }

        RCStartPanel startPanel = CreateAndGetUIPage<RCStartPanel>();
        if (startPanel != null)
        {
            startPanel.Show();
        }
    }
}
