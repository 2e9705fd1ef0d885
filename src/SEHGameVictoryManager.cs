/*
 * Plays the level-clear sequence once Create is called. Create drops the player to ground height,
 * attaches a CameraOver prefab to the player, disables the main camera and marks the game panel as
 * in victory. Start activates CameraOver and passes straight to Middle, where FixedUpdate moves
 * the player forward until it is 115 units past the recorded position. Victory plays the victory
 * animation, and Update waits 1.5 s before End. End destroys this object and starts a coroutine on
 * GameInterface that plays a UI effect and the win sound, waits 0.5 s, and then either shows the
 * victory panel or shows ad notification "6".
 */
using UnityEngine;
using System.Collections;


public class SEHGameVictoryManager : MonoSingleton<SEHGameVictoryManager>
{
	private enum EVicAniType
	{
        None,
		Start,
		Middle,
		Victory,
		End
	}
	
    /// <summary>
    /// Defaults to None, so FixedUpdate and Update do nothing until Create runs.
    /// </summary>
    private EVicAniType mEVictoryType;
	
	private float mTimer = 0;
	private CameraOver mCameraOver;
	private Vector3 mPosRecored;
	private UserCtl mPlayer;
    private RCGamePanel mGamePanel;

	public void Create()
    {
        mPlayer = SEHCharacterManager.Instance.pPlayer;
        // Also serves as the baseline for the 115-unit run in FixedUpdate.
        mPosRecored = mPlayer.transform.position;
		mPosRecored.y = 0;
        mPlayer.transform.position = mPosRecored;
		
        GameObject obj = Instantiate(Resources.Load("Prefabs/Camera/CameraOver")) as GameObject;
        mCameraOver = obj.GetComponent<CameraOver>();
        // Parented to the player so the camera follows its forward motion during Middle.
        obj.transform.SetParent(mPlayer.transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
		
		SEHCameraManage.Instance.pCamera.enabled = false;

        SetStatue(EVicAniType.Start);
        mGamePanel = SingletonNoMono<RCUILogic>.Instance.GetGamePanel();
        mGamePanel.pIsVictory = true;
	}

    private void SetStatue(EVicAniType type)
    {
        mTimer = 0;
        mEVictoryType = type;
        switch (type)
        {
            case EVicAniType.Start:
                mCameraOver.ActiveOver(null);
                SetStatue(EVicAniType.Middle);
                break;
            case EVicAniType.Middle:
                break;
            case EVicAniType.Victory:
                mPlayer.PlayVictroyAni();
                break;
            case EVicAniType.End:
                Destroy(gameObject);
                // Runs on GameInterface because a coroutine started on this destroyed object would
                // stop with it.
                GameInterface.Instance.StartCoroutine(DealyDisplayVictory());
                break;

        }
    }

    private IEnumerator DealyDisplayVictory()
    {
        if (mGamePanel.pIsShow)
            mGamePanel.PlayEffectUI("EUI_GameP_11", string.Empty);
        SEHAudioManager.Instance.PlayAudio("win");

        yield return new WaitForSeconds(0.5f);

        RCVictoryPanel victoryPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCVictoryPanel>(null, null);
		// With the ad switch at 0 the panel is shown directly; otherwise only its type is set and
		// ad notification "6" is displayed instead of calling Show.
		if(SingletonNoMono<SystemCaller>.Instance.V_AD_Function() == 0)
		{
			if (victoryPanel != null)
			{
				victoryPanel.SetPanelType(EVictoryType.Pass);
				victoryPanel.Show();
			}
		}
		else
		{
			victoryPanel.SetPanelType(EVictoryType.Pass);
            SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("6");
		}
    }
	
	void FixedUpdate()
	{
		if(mEVictoryType == EVicAniType.Middle)
		{
			mPlayer.transform.Translate(Vector3.forward * Time.deltaTime * 40.0f);
			
			// At 40 units per second, the 115-unit run takes about 2.9 s.
			if(mPlayer.transform.position.z - mPosRecored.z >= 115)
			{
                SetStatue(EVicAniType.Victory);
			}
		}
	}

	void Update()
	{
        if (mEVictoryType == EVicAniType.Victory)
		{
			mTimer += Time.deltaTime;
			if(mTimer >= 1.5f)
			{
                SetStatue(EVicAniType.End);
			}
		}
	}
}
