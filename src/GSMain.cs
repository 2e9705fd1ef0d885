/*
 * Enters the main scene in stages. OnEnter swaps the scene and starts LoadScene on the persistent
 * GameInterface, because this state is not a component. LoadScene waits for the swap, instantiates
 * the scene prefab and shows the pages. It then runs the section manager's setup and the character
 * preload, one per frame, behind the loading page. OnExit removes this state's pages through the
 * base class, then releases the section and character managers.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 主界面状态: 载入主界面场景 (Resources "Scene/MainScene": 场景相机, 章节管理器), 显示主场景和
/// 开始界面, 然后在载入界面 (CJLoadingPanel) 后面分帧跑完章节和角色的初始化 (同结算后回主界面时
/// 的做法). 关卡也在这个状态里进行 (开始游戏不另外加载场景), 从关卡中退出时重新进入本状态
/// </summary>
public class GSMain : GameState
{
    private const string SCENE_NAME = "MainScene";
    private const string MAINSCENE_PATH = "Scene/MainScene";

    private GameObject mMainScene;

    public GSMain()
    {
        pGameMode = EGameMode.NormalGame;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // 换场景: 上一个场景的物体在这一帧结束时销毁
        SceneManager.LoadScene(SCENE_NAME);
        // The coroutine runs on GameInterface, which survives scene loads, so the scene swap
        // started above does not stop it.
        GameInterface.Instance.StartCoroutine(LoadScene());
    }

    /// <summary>
    /// 离开时结束正在进行的关卡
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        // The section manager may not exist yet if the state is left before loading finished.
        if (SceneSectionManager.Instance != null)
        {
            SceneSectionManager.Instance.Release();
        }
        SEHCharacterManager.Instance.Release();
    }

    private IEnumerator LoadScene()
    {
        // The load started in OnEnter completes at the end of this frame; instantiating before
        // this wait would place the prefab in the old scene and lose it.
        yield return null;

        mMainScene = Object.Instantiate(Resources.Load<GameObject>(MAINSCENE_PATH));
        mMainScene.name = SCENE_NAME;
        // 等场景物体醒来
        yield return null;

        FinishLoadingScene();

        SceneSectionManager ssm = mMainScene.GetComponentInChildren<SceneSectionManager>();
        System.Action[] steps = new System.Action[]
        {
            ssm.InitStep1, ssm.InitStep1_1, ssm.InitStep1_2, ssm.InitStep1_3, ssm.InitStep1_4, ssm.InitStep1_5,
            ssm.InitStep1_6, ssm.InitStep1_7, ssm.InitStep1_8, ssm.InitStep1_9, ssm.InitStep1_10,
            ssm.InitStep1_11, ssm.InitStep1_12, ssm.InitStep1_13, ssm.InitStep1_14, ssm.InitStep1_15,
            ssm.InitStep1_16, ssm.InitStep1_17, ssm.InitStep1_18, ssm.InitStep1_19, ssm.InitStep1_20,
            ssm.InitStep2, ssm.InitStep2_1, ssm.InitStep3_0, ssm.InitStep4,
            ssm.InitStep4_1, ssm.InitStep4_2, ssm.InitStep4_3, ssm.InitStep4_4, ssm.InitStep4_5,
            ssm.InitStep4_6, ssm.InitStep4_7, ssm.InitStep4_8, ssm.InitStep4_9, ssm.InitStep4_10,
            ssm.InitStep4_11, ssm.InitStep4_12, ssm.InitStep4_13, ssm.InitStep4_14, ssm.InitStep4_15,
            ssm.InitStep4_16, ssm.InitStep4_17, ssm.InitStep4_18, ssm.InitStep4_19, ssm.InitStep4_20,
            ssm.InitStep4_21, ssm.InitStep4_22, ssm.InitStep4_23, ssm.InitStep4_24, ssm.InitStep4_25,
            ssm.InitStep4_26, ssm.InitStep4_27, ssm.InitStep4_28, ssm.InitStep4_29, ssm.InitStep4_30,
            ssm.InitStep4_31, ssm.InitStep5, ssm.InitStep6, ssm.InitStep7_0, ssm.InitStep7,
            SEHCharacterManager.Instance.AdvanceResLoad,
        };
        // 每帧一步, 载入界面显示走完的比例
        CJLoadingPanel loading = CreateAndGetUIPage<CJLoadingPanel>();
        loading.Show();
        // There are 61 steps, and after step i the bar reads 100*(i+1)/61: about 1.6 after the
        // first step and exactly 100 after the last. The float literal avoids integer division.
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i]();
            loading.SetLoadingPercentage(100f * (i + 1) / steps.Length);
            yield return null;
        }
        loading.Hide();
    }

    /// <summary>
    /// 显示主场景和开始界面; 老玩家由开始界面直接转到主界面. 从关卡结算回来时也走这里
    /// </summary>
    public override void FinishLoadingScene()
    {
        RCMainScene mainScene = CreateAndGetUIPage<RCMainScene>();
        // CreateAndGetUIPage returns null when a page's prefab is missing, so each page is shown
        // only if it exists.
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
