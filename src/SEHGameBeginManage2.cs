/*
 * Runs the opening sequence of a run, moving the player and the camera through a short timed
 * intro. Start flashes a white UI effect, places the player at the origin at its start scale, and
 * spawns a start-camera prefab; the main camera rig is parented under that prefab's "Start" child.
 * After 0.15 s a coroutine swaps the flash effect and enters Wait, which plays the skill animation
 * and jumps straight to Start, triggering the prefab's animator. FixedUpdate then counts time per
 * phase: 1.5 s into Start it enters MoveCamera1, which pushes the player forward along a centred
 * line and switches to game FOV and scale. After 2 s it enters MoveCamera2, which sets the
 * environment, starts the run and destroys both this object and the start camera.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 处理游戏的初始操作
/// </summary>
public class SEHGameBeginManage2 : MonoBehaviour 
{
	/// <summary>
	/// Current phase. It is changed only through SetStatus, which also resets m_fTime, so every
	/// threshold in FixedUpdate counts from the moment its phase began.
	/// </summary>
	private EGameBeginStatus m_curEGameBeginStatus;
	private float m_fTime;						//用来计算游戏开始时间
	/// <summary>
	/// Keeps FixedUpdate idle until Start has placed the character.
	/// </summary>
	private bool m_bUpdate;

    //角色
    private UserCtl character;
    private GameObject mObjStartCam;            //摄像机开始
    private Vector3 mAngCamAni = new Vector3(-3.8f, 180, 0);
	private Vector3 mAngVal = new Vector3(0, 90, 0);
	/// <summary>
	/// Makes the FOV change and the switch to game scale in MoveCamera1 happen only once.
	/// </summary>
	private bool mIsResume = false;
	
	private void Awake()
	{
        m_bUpdate = false;
	}

    private void Start()
    {
        SingletonNoMono<RCUILogic>.Instance.GetMainScenePanel().PlayEffect("EUI_whiteStart");
        SingletonNoMono<RCUILogic>.Instance.ActiveMainCityLight(false);

        character = SEHCharacterManager.Instance.pPlayer;
        MonoSingleton<SEHEnviromentLogic>.Instance.InitPlayer(character);
        character.SetStatue(ESEHAction.None);
        character.pModelObj.localEulerAngles = new Vector3(0, 60, 0);
		// Start-of-intro scale from the character data; MoveCamera1 replaces it with
		// pModelGameScale.
		character.pModelObj.localScale = Vector3.one * character.pCharacterData.pModelStartScale;
        character.transform.position = new Vector3(0, 0.02f, 0);

        m_bUpdate = true;

        mObjStartCam = Instantiate(Resources.Load("Prefabs/Camera/wlhd_Start")) as GameObject;
        mObjStartCam.transform.position = character.transform.position;
        // Parenting the camera rig under the prefab's "Start" child, with a zeroed local pose,
        // lets the prefab's animation drive the view.
        SEHCameraManage.Instance.pCameraParent.SetParent(mObjStartCam.transform.FindChild("Start"));
        SEHCameraManage.Instance.pCameraParent.localPosition = Vector3.zero;
        SEHCameraManage.Instance.pCameraParent.localRotation = Quaternion.identity;
        SEHCameraManage.Instance.SetFOVNow(48);

        // The delay gives the white flash time to show before the sequence begins.
        StartCoroutine(DealyStart());
    }
    private IEnumerator DealyStart()
    {
        yield return new WaitForSeconds(0.15f);
		SingletonNoMono<RCUILogic>.Instance.GetMainScenePanel().HideEffect("EUI_whiteStart", 0);
        SingletonNoMono<RCUILogic>.Instance.GetMainScenePanel().PlayEffect("EUI_whiteEnd");
        SetStatus(EGameBeginStatus.Wait);
    }

    /// <summary>
    /// 固定频率处理摄像机的移动
    /// </summary>
    void FixedUpdate()
    {
        if (m_bUpdate == false)
            return;

        if (character == null)
            return;

        // Phase timer; SetStatus resets it to 0 on every phase change.
        m_fTime += Time.deltaTime;

		switch (m_curEGameBeginStatus)
        {
            case EGameBeginStatus.Start:
				if(m_fTime > 1.5f)
				{
					SetStatus(EGameBeginStatus.MoveCamera1);
				}
                break;
            case EGameBeginStatus.MoveCamera1:
                // Moves the player 40 units per second along its local forward axis.
                character.transform.Translate(Vector3.forward * 40.0f * Time.deltaTime);
                Vector3 pos = character.transform.position;
                // Pins x to 0 so the player stays on the centre line during the intro.
                pos.x = 0;
                pos.x = Mathf.Lerp(pos.x, 0, Time.deltaTime * 3.0f);
                character.transform.position = pos;

                if (m_fTime >= 0.5 && !mIsResume)
                {
                    mIsResume = true;
                    SEHCameraManage.Instance.SetFOV(60);
					character.pModelObj.localScale = Vector3.one * character.pCharacterData.pModelGameScale;
                } 
                // After 2 s in this phase, MoveCamera2 ends the whole sequence.
                if(m_fTime >= 2)
                {
                    
                    SetStatus(EGameBeginStatus.MoveCamera2);
                }
				break;
		}
	}
	
	/// <summary>
	/// Resets the timer, stores the phase and runs its entry action. Wait calls SetStatus(Start) at
	/// once, so it never lasts a step. The effective chain is Wait → Start → (1.5 s) → MoveCamera1
	/// → (2 s) → MoveCamera2.
	/// </summary>
	private void SetStatus(EGameBeginStatus _status)
    {
		m_fTime = 0;
		m_curEGameBeginStatus = _status;
		switch(m_curEGameBeginStatus)
        {
            case EGameBeginStatus.Wait:
                character.PlaySkillAni();
                SetStatus(EGameBeginStatus.Start);
				break;
            case EGameBeginStatus.Start:

                mObjStartCam.GetComponent<Animator>().SetTrigger("StartTrigger");
				
				break;
			case EGameBeginStatus.MoveCamera1:
				
                SEHCameraManage.Instance.pCamWave.ActiveCameraWave();
                // Moves the camera rig back under the camera manager so it no longer follows the
                // start prefab, which is destroyed in MoveCamera2.
                SEHCameraManage.Instance.pCameraParent.SetParent(SEHCameraManage.Instance.transform);
                SEHCameraManage.Instance.ResetCameraMove(3);
			    
				break;
			case EGameBeginStatus.MoveCamera2:

                MonoSingleton<SEHEnviromentLogic>.Instance.SetEnviroment(1);
				character.SetStatue(ESEHAction.Run);
                character.ActivePetEft();
                // Unity defers Destroy to the end of the frame, so the rest of this case still
                // runs and mObjStartCam is destroyed as well.
                Destroy(gameObject);

                if (mObjStartCam != null)
                {
                    Destroy(mObjStartCam);
                }
				break;
		}
	}

}
