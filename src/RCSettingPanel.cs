/*
 * Runs the settings panel with close, about, music and sound controls. OnCreate reads the saved
 * music and sound flags and applies them, which also re-saves the flags and sets background music
 * to match. It also takes the in and out tweeners from the "Case" node. OnShow plays the in tween.
 * The close button starts the out tween and hides the panel. OnHide fires mAction once, clears
 * SEHGameData's main-panel click flag and asks SEHGameData to show its advertisement panel. Each
 * toggle flips its flag, swaps the open and closed images, and writes the flag to RCPlayerData,
 * which is saved immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UGUI;

public class RCSettingPanel : UIBoxBase
{
    private UIImage advertisement;

    private UIButton mBtnClose;
    private UIButton mBtnAbout;

    private UIImage mMusicOpenImage;
    private UIImage mMusicCloseImage;
    private UIImage mSoundOpenImage;
    private UIImage mSoundCloseImage;
    private UIButton mMusicBtn;
    private UIButton mSoundBtn;
    private Action<bool> mAction;

    private List<UITweenerBase> mInUIPosList;
    private List<UITweenerBase> mOutUIPosList;

    /// <summary>
    /// Seconds that isClick stays true after the panel is shown. Update counts CloseTimer up to
    /// this value.
    /// </summary>
    public float TestTimer = 1.0f;
    private bool isClick = false;
    private float CloseTimer;

    private bool mMusicIsOpen = true;
    private bool mSoundIsOpen = true;
    protected override void OnCreate()
    {
        advertisement = GetElement<UIImage>("Image");

        mBtnClose = GetElement<UIButton>("Case/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnAbout = GetElement<UIButton>("Case/BtnAbout");
        mBtnAbout.OnBindEventClick(OnButtonClick);

        mMusicOpenImage = GetElement<UIImage>("Case/MusicImage/Open");
        mMusicCloseImage = GetElement<UIImage>("Case/MusicImage/Close");
        mSoundOpenImage = GetElement<UIImage>("Case/SoundImage/Open");
        mSoundCloseImage = GetElement<UIImage>("Case/SoundImage/Close");
        mMusicBtn = GetElement<UIButton>("Case/MusicImage/Btn");
        mMusicBtn.pDefaultAudio = EAudio_UIBtn.Button2;
        mMusicBtn.OnBindEventClick(OnButtonClick);
        mSoundBtn = GetElement<UIButton>("Case/SoundImage/Btn");
        mSoundBtn.pDefaultAudio = EAudio_UIBtn.Button2;
        mSoundBtn.OnBindEventClick(OnButtonClick);

        mMusicIsOpen = RCPlayerData.Instance.pIsMusic;
        mSoundIsOpen = RCPlayerData.Instance.pIsSound;

        // Applying the saved state here also writes it back and calls ResumeBGM with the saved
        // music flag.
        MusicBtnChange(mMusicIsOpen);
        SoundBtnChange(mSoundIsOpen);

        mInUIPosList = new List<UGUI.UITweenerBase>();
        mOutUIPosList = new List<UGUI.UITweenerBase>();
        CommondAddUIGroup("Case");
    }

    private void CommondAddUIGroup(string node)
    {
        // The node must carry at least two tweeners: the first is used as the in tween and the
        // second as the out tween. With fewer, the index throws IndexOutOfRangeException.
        UITweenerBase[] arrayTween = transform.FindChild(node).GetComponents<UITweenerBase>();
        mInUIPosList.Add(arrayTween[0]);
        mOutUIPosList.Add(arrayTween[1]);
    }

    public void InUIEffect()
    {
        for (int i = 0, max = mInUIPosList.Count; i < max; i++)
        {
            mInUIPosList[i].enabled = true;
            // The out tween is disabled while the in tween restarts, so the two do not run at the
            // same time.
            mOutUIPosList[i].enabled = false;
            mInUIPosList[i].ResetToBeginning();
        }
    }

    public void OutUIEffect()
    {
        for (int i = 0, max = mOutUIPosList.Count; i < max; i++)
        {
            mOutUIPosList[i].enabled = true;
            mOutUIPosList[i].ResetToBeginning();
        }
        // Hide is called in the same step that starts the out tween.
        Hide();
    }


    public void SetAction(Action<bool> action)
    {
        mAction = action;
    }
    protected override void OnShow()
    {
        base.OnShow();

        // The About button is hidden when SystemCaller returns no about text.
        if (SingletonNoMono<SystemCaller>.Instance.AboutInfo() == string.Empty)
        {
            mBtnAbout.Hide();
        }
        InUIEffect();
        isClick = true;
    }
    protected override void OnHide()
    {
        base.OnHide();

        if (mAction != null)
        {
            mAction(true);
            mAction = null;
        }
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        SEHGameData.Instance.ShowAdvertisemenPanel();

    }
    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            OutUIEffect();
        }
        else if (go == mBtnAbout.gameObject)
        {
            RCAboutPanel mPrevious = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCAboutPanel>(null, null);
            if (mPrevious != null)
            {
                mPrevious.Show();
            }
        }
        else if (go == mMusicBtn.gameObject)
        {
            mMusicIsOpen = !mMusicIsOpen;
            MusicBtnChange(mMusicIsOpen);
        }
        else if (go == mSoundBtn.gameObject)
        {
            mSoundIsOpen = !mSoundIsOpen;
            SoundBtnChange(mSoundIsOpen);
        }
    }

    private void MusicBtnChange(bool isOpen)
    {
        mMusicOpenImage.gameObject.SetActive(isOpen);
        mMusicCloseImage.gameObject.SetActive(!isOpen);
        RCPlayerData.Instance.pIsMusic = isOpen;
        RCPlayerData.Instance.Save();
        // Only the music toggle touches playback: ResumeBGM gets the new state. Sound is only
        // stored.
        SEHAudioManager.Instance.ResumeBGM(isOpen);
    }
    private void SoundBtnChange(bool isOpen)
    {
        mSoundOpenImage.gameObject.SetActive(isOpen);
        mSoundCloseImage.gameObject.SetActive(!isOpen);
        RCPlayerData.Instance.pIsSound = isOpen;
        RCPlayerData.Instance.Save();
    }

    /// <summary>
    /// With the default TestTimer of 1.0 and a frame time of about 0.016 s, isClick clears after
    /// roughly 63 frames. CloseTimer then returns to 0.
    /// </summary>
    private void Update()
    {
        if (isClick)
        {
            CloseTimer += Time.deltaTime;
            if (CloseTimer >= TestTimer)
            {
                CloseTimer = 0;
                isClick = false;
            }
        }

    }
}
