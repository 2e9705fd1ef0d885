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
        GameObject game = Object.Instantiate(Resources.Load<GameObject>("Scene/GameScene")) as GameObject;
        game.name = "GameScene";
        SceneSectionManager ssm = game.GetComponentInChildren<SceneSectionManager>();
        ssm.InitStep1();
        ssm.InitStep1_20();
        ssm.InitStep2();
        ssm.InitStep2_1();
        ssm.InitStep3_0();
        ssm.InitStep4();
        string[] steps = { "InitStep4_1","InitStep4_2","InitStep4_3","InitStep4_4","InitStep4_5","InitStep4_6","InitStep4_7","InitStep4_8","InitStep4_9","InitStep4_10","InitStep4_11","InitStep4_12","InitStep4_13","InitStep4_14","InitStep4_15","InitStep4_16","InitStep4_17","InitStep4_18","InitStep4_19","InitStep4_20","InitStep4_21","InitStep4_22","InitStep4_23","InitStep4_24","InitStep4_25","InitStep4_26","InitStep4_27","InitStep4_28","InitStep4_29","InitStep4_30","InitStep4_31" };
        foreach (string st in steps) typeof(SceneSectionManager).GetMethod(st).Invoke(ssm, null);
        ssm.InitStep5();
        ssm.InitStep6();
        ssm.InitStep7_0();
        ssm.InitStep7();
        SEHCharacterManager.Instance.AdvanceResLoad();
        SEHCharacterManager.Instance.PreLoadFireBall();
        SEHEffectManage.Instance.AdvanceResLoad();
        SingletonNoMono<RCUILogic>.Instance.PreLoadUIFirst();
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
