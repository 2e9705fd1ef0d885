/*
 * Drives the map screen, showing one of five maps at a time as chosen by pd.MapId and letting the
 * player upgrade that map's steps, either with prop 20038 or with the cost set in the config.
 * Progress lives in the player data (pMapschedule, pMapLevel and the unlock flags) and in the
 * MapData config, which is keyed by map id from 1, while the player arrays are indexed by MapId -
 * 1. Clicks and swipes on the map list change pd.MapId or the progress. RefreshUI then redraws the
 * widgets from that state, and UpGrandMap, MapGroup, resetMap and MaxEffect switch and replay
 * tweens on the map list's child objects. Closing plays a tween, waits HideTime, shows the main
 * panel and then hides this one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UGUI;

public class RCMapPanel : UIBoxBase
{

    private UIImage TipImg;
    private UIImage Mask;

    private UIImage Map;
    private UIImage Collect;

    private UIButton mBtnMap;
    /// <summary>
    /// Set when the map list is released; Update reads it once to turn the press and release
    /// positions into a map change, then clears it.
    /// </summary>
    private bool isChange = false;
    private UIImage UpGrand;

    /// <summary>
    /// Seconds that HidePanel waits, so that Mask's closing tween can play before the panel hides.
    /// </summary>
    private float HideTime = .3f;

    private UIButton mBtnLeft;
    private UIButton mBtnRight;
    private UIButton mBtnClose;
    private UIButton mBtnMapUnGrand;
    private UIButton mBtnMapCost;

    private UIImage UpGrandImg;
    private UIImage UpGrandCost;
    private UIText UpGrandCostNum;
    private UIImage UpGrandTip;

    private UIImage UpGrandCostTip;

    private UIText MapNum;

    private UICoinDiamond uicoindiamond;

    private UIButton mBtnMapList;
    private UIButton mBtnChangeMap;

    private UIImage UnLockMap;
    private UIButton mBtnLockMapClose;

    private UIImage MapImage;
    private UIImage RoleImage;


    private UIImage MapName;

    private UIImage FinishFill;
    private UIText FillText;
    private UIImage FinishImg;

    /// <summary>
    /// Screen positions of the pointer at press and release on the map list; CheckMousePos compares
    /// only their x values.
    /// </summary>
    private Vector3 DownPos = new Vector3(0 , 0 , 0);
    private Vector3 UpPos = new Vector3(0, 0, 0);

    /// <summary>
    /// Taken once when the panel is constructed; every method reads and writes the map state
    /// through this instance.
    /// </summary>
    RCPlayerData pd = RCPlayerData.Instance;


    /// <summary>
    /// Finds widgets by path under this panel and binds their handlers, and starts with the unlock
    /// popup hidden.
    /// </summary>
    protected override void OnCreate()
    {

        #region GetObj
        TipImg = this.GetElement<UIImage>("Mask/Tip");
        Mask = this.GetElement<UIImage>("Mask");
        Map = this.GetElement<UIImage>("Mask/Content/Map");
        Collect = this.GetElement<UIImage>("Mask/Content/Collect");
        MapName = this.GetElement<UIImage>("Mask/Content/Map/TitleBG/MapName");
        MapImage = this.GetElement<UIImage>("Mask/Content/UnLockMap/Bg/Map");
        RoleImage = this.GetElement<UIImage>("Mask/Content/UnLockMap/Bg/Role");

        UpGrand = this.GetElement<UIImage>("Mask/Content/Map/UpGrand");
        UnLockMap = this.GetElement<UIImage>("Mask/Content/UnLockMap");
        UnLockMap.gameObject.SetActive(false);
        mBtnChangeMap = this.GetElement<UIButton>("Mask/Content/UnLockMap/mBtnChangeMap");
        mBtnChangeMap.OnBindEventClick(OnButtonClick);
        mBtnMapList = this.GetElement<UIButton>("Mask/Content/Maplist");
        // The map list takes press and release handlers rather than a click, so that a drag across
        // it can be read as a swipe; the press goes to OnButtonClick, the release to OnButtonUp.
        mBtnMapList.OnBindEventDown(OnButtonClick);
        mBtnMapList.OnBindEventUp(OnButtonUp);
        UpGrandTip = this.GetElement<UIImage>("Mask/Content/Map/UpGrand/Tip");
        UpGrandCostTip = this.GetElement<UIImage>("Mask/Content/Map/UpGrand/TipUnLock");
        MapNum = this.GetElement<UIText>("Mask/Content/Map/UpGrand/Tip/Text");
        
        mBtnClose = this.GetElement<UIButton>("Mask/Content/Top/CloseBtn");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnLeft = this.GetElement<UIButton>("Mask/Content/Map/Left/Image");
        mBtnLeft.OnBindEventClick(OnButtonClick);
        mBtnRight = this.GetElement<UIButton>("Mask/Content/Map/Right/Image");
        mBtnRight.OnBindEventClick(OnButtonClick);
        mBtnMapUnGrand = this.GetElement<UIButton>("Mask/Content/Map/UpGrand/UpGrandbg");
        mBtnMapUnGrand.OnBindEventClick(OnButtonClick);
        UpGrandImg = this.GetElement<UIImage>("Mask/Content/Map/UpGrand/UpGrandbg/UpGrandImg");
        UpGrandCost = this.GetElement<UIImage>("Mask/Content/Map/UpGrand/UpGrandbg/Cost");
        UpGrandCostNum = this.GetElement<UIText>("Mask/Content/Map/UpGrand/UpGrandbg/Cost/PropNum");
        uicoindiamond = this.GetElement<UICoinDiamond>("Mask/Content/Top/UICoinDiamond");
        FinishFill = this.GetElement<UIImage>("Mask/Content/Collect/Bg/Image");
        FillText = this.GetElement<UIText>("Mask/Content/Collect/Text");

        mBtnLockMapClose = this.GetElement<UIButton>("Mask/Content/UnLockMap/mBtnClose");
        mBtnLockMapClose.OnBindEventClick(OnButtonClick);

        FinishImg = this.GetElement<UIImage>("Mask/Content/Collect/Finshed");
        #endregion
    }
    protected override void OnButtonClick(GameObject go)
    {

        if (go == mBtnLeft.gameObject)
        {
            // Map ids run from 1 to 5; at map 1 the id stays the same, and only the event and the
            // refresh happen.
            if (pd.MapId > 1)
            {
                pd.MapId--;
                MapGroup(pd.MapId);

            }
            SystemCaller.Instance.OnEvent("MapPanel", "ChangeMap", "0");
            RefreshUI();
        }
        else if (go == mBtnRight.gameObject)
        {
            if (pd.MapId < 5)
            {
                pd.MapId++;
                MapGroup(pd.MapId);

            }
            SystemCaller.Instance.OnEvent("MapPanel", "ChangeMap", "0");
            RefreshUI();
        }
        else if (go == mBtnClose.gameObject)
        {
            // The second tweener on Mask plays the closing motion; it is rewound before it is
            // enabled so that it plays from its start.
            Mask.GetComponents<UITweenerBase>()[1].ResetToBeginning();
            Mask.GetComponents<UITweenerBase>()[1].enabled = true;

            StartCoroutine(HidePanel(HideTime));
        }
        else if (go == mBtnMapUnGrand.gameObject)
        {
            // There are two upgrade paths: holding any prop 20038 requires one of it per step, and
            // otherwise the cost is read from the config at the map's current level.
            if (pd.GetPropNum(20038) > 0)
            {
                if (pd.IsPropEnough(20038, 1))
                {
                    // A true result from pd.UpGrandMap means more steps remain, so only the step
                    // objects are redrawn; a false result is treated as the map's last step.
                    if(pd.UpGrandMap(pd.MapId))
                    {
                        UpGrandMap(pd.MapId);
                    }
                    else
                    {
                        // When the config has a next map and it is still locked, that map is
                        // unlocked and its step objects are drawn, and the unlock popup opens half
                        // a second later. Invoke finds DelyShowImg by its name, so renaming that
                        // method stops the popup without any compile error.
                        if (pd.MapId < ConfigDataT<MapData>.dataMap.Keys.Count && !pd.isUnlockMap(pd.MapId + 1))
                        {
                            Invoke("DelyShowImg", .5f);
                            pd.setUnLockMap(pd.MapId + 1);
                            UpGrandMap(pd.MapId + 1);
                        }
                        UpGrand.Hide();
                        pd.pMapLevel[pd.MapId - 1]++;
                    }
                    // Plays the appear tween on the step object at index pMapschedule, because
                    // resetMap(n) works on child n - 1.
                    resetMap(pd.pMapschedule[pd.MapId - 1] + 1);
                }
            }
            else
            {
                // The cost type and amount come from the parallel arrays upGrandType and
                // upGrandNum, indexed by the map's current pMapLevel; for example, level 2 reads
                // entry 2 of both arrays.
                if (pd.IsPropEnough(ConfigDataT<MapData>.dataMap[pd.MapId].upGrandType[pd.pMapLevel[pd.MapId - 1]], ConfigDataT<MapData>.dataMap[pd.MapId].upGrandNum[pd.pMapLevel[pd.MapId - 1]]))
                {
                    if(!pd.UpGrandMap(pd.MapId))
                    {
                        if (pd.MapId < ConfigDataT<MapData>.dataMap.Keys.Count && !pd.isUnlockMap(pd.MapId + 1))
                        {
                            Invoke("DelyShowImg", .5f);
                            pd.setUnLockMap(pd.MapId + 1);
                            UpGrandMap(pd.MapId + 1);
                        }
                        UpGrand.Hide();
                        // The last step's level is raised here (the player data raises the others),
                        // so the upgradeNum lookup at that index needs mapMaxLevel + 1 entries.
                        pd.pMapLevel[pd.MapId - 1]++;
                    }
                    else
                    {
                        UpGrandMap(pd.MapId);
                    }

                    resetMap(pd.pMapschedule[pd.MapId - 1] + 1);


                }
            }
            // The float cast keeps the division fractional: a schedule of 3 out of a max of 10
            // gives 0.3 rather than the integer result 0.
            FinishFill.image.fillAmount = (float)pd.pMapschedule[pd.MapId - 1] / ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel;
            FillText.SetText(pd.pMapschedule[pd.MapId - 1] + "/" + ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel);
            UpGrandCostNum.SetText(ConfigDataT<MapData>.dataMap[pd.MapId].upGrandNum[pd.pMapLevel[pd.MapId - 1]].ToString());
            RefreshUI();
            MaxEffect();
            SystemCaller.Instance.OnEvent("MapPanel", "UnLock", pd.MapId.ToString());
        }
        else if (go == mBtnMapList.gameObject)
        {
            // Only records where the press happened; the swipe is decided after the release, in
            // Update.
            DownPos = Input.mousePosition;
        }
        else if(go == mBtnChangeMap.gameObject)
        {
            // Moves to the next map, capped at 5, and then unlocks the role with id MapId * 1000 +
            // 101 even at the cap, for example 3101 for map 3, which is the same id RefreshUI uses
            // for the role sprite.
            if (pd.MapId < 5)
            {
                pd.MapId++;
            }
            else
            {
                Debug.Log("已解锁全部地图");
            }
            pd.SetRoleUnLock(pd.MapId*1000+101);
            UnLockMap.Hide();
            RefreshUI();
        }
        else if( go == mBtnLockMapClose.gameObject)
        {
            UnLockMap.Hide();
        }
    }
    protected override void OnButtonUp(GameObject go)
    {
        if (go == mBtnMapList.gameObject)
        {
            UpPos = Input.mousePosition;
            // The map change is handled in the next Update rather than here.
            isChange = true;
        }
    }
    /// <summary>
    /// Returns 1 when the finger moved left, 2 when it moved right, 0 when it moved less than 40
    /// pixels, the swipe distance of InputGesture2.
    /// </summary>
    private int CheckMousePos()
    {
        int Dir = 0;
        if (DownPos.x - UpPos.x > 40)
        {
            Dir = 1;
        }
        else if (DownPos.x - UpPos.x < -40)
        {
            Dir = 2;
        }
        else
        {
            Dir = 0;
        }
        return Dir;
    }
    /// <summary>
    /// Runs through Invoke half a second after a map's last step; it shows the unlock popup and
    /// starts the first tween of the effect object, which is the first child of the last child
    /// under the current map's entry in the list.
    /// </summary>
    private void DelyShowImg()
    {
        UnLockMap.Show();

        // pd.MapId is read when this runs, not when Invoke was scheduled, so a map change during
        // the delay moves the effect to that map.
        mBtnMapList.transform.GetChild(pd.MapId - 1).GetChild(mBtnMapList.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).gameObject.SetActive(true);
        mBtnMapList.transform.GetChild(pd.MapId - 1).GetChild(mBtnMapList.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UITweenerBase>()[0].enabled = true;
        mBtnMapList.transform.GetChild(pd.MapId - 1).GetChild(mBtnMapList.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UITweenerBase>()[0].ResetToBeginning();
        
    }
    protected override void OnShow()
    {
        base.OnShow();
        RefreshUI();
        UpGrandMap(pd.MapId);
        // RefreshUI has already called UpGrandMap and LeftRightBtnShow; MapGroup then replays the
        // step objects' appear tween before MaxEffect sets the completion effect.
        MapGroup(pd.MapId);
        // Each tween is rewound before it is enabled, so every opening replays it from the start.
        Mask.GetComponents<UITweenerBase>()[0].ResetToBeginning();
        Mask.GetComponents<UITweenerBase>()[0].enabled = true;
        Map.GetComponent<UITweenerBase>().ResetToBeginning();
        Map.GetComponent<UITweenerBase>().enabled = true;
        Collect.GetComponent<UITweenerBase>().ResetToBeginning();
        Collect.GetComponent<UITweenerBase>().enabled = true;
        MaxEffect();
        LeftRightBtnShow();
        
    }
    /// <summary>
    /// Hides whichever arrow would step past map 1 or map 5.
    /// </summary>
    private void LeftRightBtnShow()
    {
        if (pd.MapId == 1)
        {
            mBtnLeft.Hide();
            mBtnRight.Show();
        }
        else if(pd.MapId == 5)
        {
            mBtnLeft.Show();
            mBtnRight.Hide();
        }
        else
        {
            mBtnLeft.Show();
            mBtnRight.Show();
        }
    }
    protected override void OnHide()
    {
        base.OnHide();
        SEHGameData.Instance.IsClickMainPanelBtn = false;
        RCMainPanel mp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>() as RCMainPanel;
        mp.TipShow();
        // Stores an x offset for each map, spaced 600 apart: the current map sits at 0, its
        // neighbours at ±600 and the rest at ±1200, wrapping round the five maps. For example,
        // with map 4 current, map 5 is at 600, map 1 at 1200 and map 2 at -1200.
        if (pd.MapId == 1)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(0, 0, 0), new Vector3(600, 0, 0), new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0) };
        }
        else if (pd.MapId == 2)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(-600, 0, 0), new Vector3(0 , 0 , 0), new Vector3(600, 0, 0), new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0) };
        }
        else if (pd.MapId == 3)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0), new Vector3(0 , 0 , 0), new Vector3(600, 0, 0), new Vector3(1200, 0, 0) };
        }
        else if (pd.MapId == 4)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0), new Vector3(0, 0, 0), new Vector3(600, 0, 0) };
        }
        else if (pd.MapId == 5)
        {
            pd.MapPos = new List<Vector3>() { new Vector3(600, 0, 0), new Vector3(1200, 0, 0), new Vector3(-1200, 0, 0), new Vector3(-600, 0, 0), new Vector3(0, 0, 0) };
        }

        SEHGameData.Instance.ShowAdvertisemenPanel();
    }
    private void RefreshUI()
    {
        // Holding any prop 20038 shows the free upgrade art and the tip with the held count;
        // holding none shows the cost art and the cost tip instead.
        if(pd.GetPropNum(20038)>0)
        {
            UpGrandImg.Show();
            UpGrandCost.Hide();
            UpGrandCostTip.Hide();
            UpGrandTip.Show();
        }
        else
        {
            mBtnMapUnGrand.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCCommon/{0}", "anniu_2")));
            UpGrandImg.Hide();
            UpGrandCost.Show();
            UpGrandCostTip.Show();
            UpGrandTip.Hide();
        }

        // A locked map shows only TipImg; an unlocked map shows either the finished badge, when
        // pMapschedule equals mapMaxLevel, or the upgrade area.
        if(pd.isUnlockMap(pd.MapId))
        {
            TipImg.Hide();
            if (pd.pMapschedule[pd.MapId-1] == ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel)
            {
                FinishImg.Show();
                UpGrand.Hide();
            }
            else
            {
                FinishImg.Hide();
                UpGrand.Show();
            }
        }
        else
        {
            FinishImg.Hide();
            UpGrand.Hide();
            TipImg.Show();
        }

        MapNum.SetText(pd.GetPropNum(20038).ToString());

        UpGrandCostNum.SetText(ConfigDataT<MapData>.dataMap[pd.MapId].upGrandNum[pd.pMapLevel[pd.MapId - 1]].ToString());

        //大地图完成进度
        FinishFill.image.fillAmount = (float)pd.pMapschedule[pd.MapId - 1] / ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel;
        FillText.SetText(pd.pMapschedule[pd.MapId - 1] + "/" + ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel);

        
        // Sprites are loaded by names built from the map id; for example, map 2 loads Map_2, role
        // 2101 and qhdt_2.
        MapImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", "Map_" + pd.MapId.ToString())));
        RoleImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCGetPanel/{0}", pd.MapId * 1000 + 101)));
        MapName.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/RCat/RCMapPanel/{0}", "qhdt_" + pd.MapId.ToString())));

        // Only the current map's entry stays active; children are matched to maps by position, one
        // per map, in map order.
        for (int i = 0; i < mBtnMapList.transform.childCount; i++)
        {
            if (pd.MapId - 1 == i)
            {
                mBtnMapList.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                mBtnMapList.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        UpGrandMap(pd.MapId);
        LeftRightBtnShow();
    }
    /// <summary>
    /// 处理进度条的显示
    /// </summary>
    /// <param name="mapId"></param>
    private void UpGrandMap(int mapId)
    {
        // The last child of each map entry holds the completion effect, so the loop stops before
        // it. Whether pd.MapId is unlocked picks the branch: step i is then active when i <=
        // pMapschedule, so a schedule of 2 shows steps 0 to 2. In the other branch only the child
        // at childCount - 2 can show, and only while mapId is locked.
        for (int i = 0; i < mBtnMapList.transform.GetChild(mapId - 1).transform.childCount - 1; i++)
        {
            if(pd.isUnlockMap(pd.MapId))
            {
                if (i <= pd.pMapschedule[mapId - 1])
                {
                    mBtnMapList.transform.GetChild(mapId - 1).transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    mBtnMapList.transform.GetChild(mapId - 1).transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                if (i == mBtnMapList.transform.GetChild(mapId - 1).transform.childCount - 2)
                {
                    if(pd.isUnlockMap(mapId))
                    {
                        mBtnMapList.transform.GetChild(mapId - 1).transform.GetChild(i).gameObject.SetActive(false);
                    }
                    else
                    {
                        mBtnMapList.transform.GetChild(mapId - 1).transform.GetChild(i).gameObject.SetActive(true);
                    }
                }
                else
                {
                    mBtnMapList.transform.GetChild(mapId - 1).transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// left is true for a leftward swipe and moves to the next map; the event fires even when the
    /// id is already at its bound.
    /// </summary>
    private void MapShow(bool left)
    {
        SystemCaller.Instance.OnEvent("MapPanel", "ChangeMap", "0");
        if (left)
        {
            if (pd.MapId < 5)
            {
                pd.MapId++;
                MapGroup(pd.MapId);
                MaxEffect();
            }
            RefreshUI();
        }
        else
        {
            if (pd.MapId > 1)
            {
                pd.MapId--;
                MapGroup(pd.MapId);
                MaxEffect();
            }
            RefreshUI();
        }
    }

    /// <summary>
    /// Each grandchild of the map's entry needs at least two tweeners; this starts the first one
    /// and stops the second, which resetMap plays instead.
    /// </summary>
    private void MapGroup(int mapid)
    {
        for (int i = 0; i < mBtnMapList.transform.GetChild(mapid - 1).transform.childCount; i++)
        {
            for (int j = 0; j < mBtnMapList.transform.GetChild(mapid - 1).transform.GetChild(i).transform.childCount; j++)
            {
                mBtnMapList.transform.GetChild(mapid - 1).transform.GetChild(i).transform.GetChild(j).GetComponents<UITweenerBase>()[0].enabled = true;
                mBtnMapList.transform.GetChild(mapid - 1).transform.GetChild(i).transform.GetChild(j).GetComponents<UITweenerBase>()[1].enabled = false;
                mBtnMapList.transform.GetChild(mapid - 1).transform.GetChild(i).transform.GetChild(j).GetComponents<UITweenerBase>()[0].ResetToBeginning();
            }
        }
        MaxEffect();
    }

    /// <summary>
    /// maplevel is 1-based: the children of the step at index maplevel - 1 switch from the first
    /// tweener to the second, and the second restarts.
    /// </summary>
    private void resetMap(int maplevel)
    {
        for(int i = 0 ; i < mBtnMapList.transform.GetChild(pd.MapId-1).transform.GetChild(maplevel-1).childCount ; i++)
        {
            mBtnMapList.transform.GetChild(pd.MapId-1).transform.GetChild(maplevel-1).transform.GetChild(i).GetComponents<UITweenerBase>()[1].enabled = true;
            mBtnMapList.transform.GetChild(pd.MapId-1).transform.GetChild(maplevel-1).transform.GetChild(i).GetComponents<UITweenerBase>()[0].enabled = false;
            mBtnMapList.transform.GetChild(pd.MapId-1).transform.GetChild(maplevel-1).transform.GetChild(i).GetComponents<UITweenerBase>()[1].ResetToBeginning();
        }
    }
    void Update()
    {
        // The coin and diamond display is refreshed from the player data every frame.
        uicoindiamond.UpdatePlayerInfo(pd);
        // A swipe shorter than 40 pixels leaves the map unchanged but still clears the flag.
        if (isChange)
        {
            if (CheckMousePos() == 1)
            {
                MapShow(true);
            }
            else if (CheckMousePos() == 2)
            {
                MapShow(false);
            }
            isChange = false;
        }
    }

    /// <summary>
    /// Waits so that the closing tween can run, then brings the main panel back before hiding this
    /// one.
    /// </summary>
    private IEnumerator HidePanel(float time)
    {
        yield return new WaitForSeconds(time);
        RCMainPanel haspanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RCMainPanel>() as RCMainPanel;
        if (haspanel != null)
        {
            haspanel.Show();
        }
        Hide();
    }

    private void MaxEffect()
    {
        // Expects five map entries. For the current map, the effect object is shown and both its
        // tweeners are replayed only when pMapschedule has reached mapMaxLevel. For every other
        // map, that map's effect object is hidden and the current map's second effect tweener is
        // disabled.
        for (int i = 1; i <= 5; i++)
        {
            if(i == pd.MapId)
            {
                if (pd.pMapschedule[pd.MapId - 1] == ConfigDataT<MapData>.dataMap[pd.MapId].mapMaxLevel)
                {
                    mBtnMapList.transform.GetChild(i - 1).GetChild(mBtnMapList.transform.GetChild(i - 1).childCount - 1).GetChild(0).gameObject.SetActive(true);
                    mBtnMapList.transform.GetChild(pd.MapId - 1).GetChild(mBtnMapList.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UITweenerBase>()[0].enabled = true;
                    mBtnMapList.transform.GetChild(pd.MapId - 1).GetChild(mBtnMapList.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UITweenerBase>()[0].ResetToBeginning();
                    mBtnMapList.transform.GetChild(pd.MapId - 1).GetChild(mBtnMapList.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UITweenerBase>()[1].enabled = true;
                    mBtnMapList.transform.GetChild(pd.MapId - 1).GetChild(mBtnMapList.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UITweenerBase>()[1].ResetToBeginning();
                }
            }
            else
            {
                mBtnMapList.transform.GetChild(pd.MapId - 1).GetChild(mBtnMapList.transform.GetChild(pd.MapId - 1).childCount - 1).GetChild(0).GetComponents<UITweenerBase>()[1].enabled = false;
                mBtnMapList.transform.GetChild(i - 1).GetChild(mBtnMapList.transform.GetChild(i - 1).childCount - 1).GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}
