/*
 * Drives a loading screen. OnCreate caches the progress bar, percentage text, tip label and logo
 * images, and builds a key list from the loading-tip config. OnShow empties the bar, clears the
 * tip and starts a coroutine that shows a random tip every 1.4 seconds. Callers report progress on
 * a 0–100 scale through SetLoadingPercentage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class CJLoadingPanel : UIBoxBase {

    private const string LOADINGPATH = "Image/RCat/LoadingPanel/{0}";

    UIImage mImgProgress;
    float processNum;
    UnityEngine.UI.Text textProcess;

    GameObject objPlane;
    UIText mDetail;
    UIText mTip;

    UnLockSceneBase mUnSceneBase1;
    UnLockSceneBase mUnSceneBase2;
    UnLockSceneBase mUnSceneBase3;

    RCPlayerData pd;

    UIImage mTaskImage1;
    UIImage mTaskLockImage1;

    UIImage mTaskImage2;
    UIImage mTaskLockImage2;
    UIImage mLogoImage;

    UIImage mBollImg;

    UIImage mBG2;
    List<Sprite> mBollImgList;

    public List<string> pLoadTipList;

    Dictionary<string, LoadTipData> LoadTipEditor;

    protected override void OnCreate()
    {
        base.OnCreate();

        mImgProgress = GetElement<UIImage>( "BottomProgress/Sliding Area/Progress" );
        textProcess = transform.Find("BottomProgress/TextNum").GetComponent<Text>();
        textProcess.text = "0%";
        mDetail = GetElement<UIText>( "Detail" );
        mTip = GetElement<UIText>("Tip");

        LoadTipEditor = CfgCollectorManager.Instance.pLoadTipEditor;
        // The keys are copied into a list so that DisplayTip can pick one by index, and the
        // dictionary is kept to look up the tip text for that key.
        pLoadTipList = new List<string>(LoadTipEditor.Keys);

        mLogoImage = GetElement<UIImage>( "logo" );
        mBG2 = GetElement<UIImage>( "bg2" );

        pd = RCPlayerData.Instance;
    }

    /// <summary>
    /// Steps through mBollImgList, holding each sprite for three end-of-frame waits, and repeats
    /// the whole sequence up to 1000 times.
    /// </summary>
    IEnumerator DisplayAni()
    {
        yield return new WaitForEndOfFrame();

        //mBollImg播放动画
        for (int i = 0; i < 1000; i++)
        {
            yield return new WaitForEndOfFrame();

            for (int j = 0, Max = mBollImgList.Count; j < Max; j++)
            {
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();

                mBollImg.SetSprit(mBollImgList[j]);
            }
        }
    }

    IEnumerator DisplayTip()
    {
        yield return new WaitForSeconds(0.01f);
        // Runs up to 1000 rounds, so with 1.4-second waits it keeps changing tips for about 23
        // minutes while the coroutine lives.
        for (int i = 0; i < 1000; i++)
        {
            int id = RandomHelper.GetRandom(0, pLoadTipList.Count - 1);
            mTip.SetText(LoadTipEditor[pLoadTipList[id]].Tip);

            yield return new WaitForSeconds(1.4f);
        }
    }

    void Update()
    {
    }

    protected override void OnShow()
    {
        base.OnShow();

        processNum = 0;
        mImgProgress.image.fillAmount = 0;
        mTip.SetText(string.Empty);
        StartCoroutine(DisplayTip());
        mBG2.Show();
        mLogoImage.gameObject.SetActive(true);
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    public void SetLoadingPercentage(float process)
    {
        // The input is a percentage: 45.7 gives a fill of 0.457, and the int cast below truncates
        // the label to "45%".
        processNum = process * 0.01f;
        mImgProgress.image.fillAmount = processNum;
        textProcess.text = (int)process + "%";
    }
}
