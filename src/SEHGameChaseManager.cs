/*
 * Runs the chase sequence as a state machine: None, Start, Chase, End and back to None. Init moves
 * to Start, which spawns the chaser prefab, freezes the player and plays an orbit camera; the
 * camera callback moves to Chase, where SEHChaserLogic starts attacking. SetEnd moves to End only
 * once the chaser has used all its attacks, and End waits two seconds before tearing down and
 * marking the finish point. ForceQuit jumps straight to None from any state.
 */
using System;
using System.Collections;
using UnityEngine;

public class SEHGameChaseManager : SingletonNoMono<SEHGameChaseManager>
{
    private const string PATH = "Prefabs/Chaser/";

    private SEHGameChaseManager.EChaseType mEChaseType;

    private UnityEngine.Object mObjRes;

    private GameObject mObjChase;

    private UserCtl mPlayer;

    public SEHGameChaseManager.EChaseType pEChaseType
    {
        get
        {
            return this.mEChaseType;
        }
    }

    public void Init()
    {
        this.mPlayer = SEHCharacterManager.Instance.pPlayer;
        this.SetChaseType(SEHGameChaseManager.EChaseType.Start);
    }

    public void SetEnd()
    {
        if (this.IsFinishAtk())
        {
            this.SetChaseType(SEHGameChaseManager.EChaseType.End);
        }
    }

    private bool IsFinishAtk()
    {
        if (this.mObjChase != null)
        {
            // Assumes the spawned prefab carries SEHChaserLogic; with no chaser this reports
            // unfinished, so SetEnd does nothing.
            return this.mObjChase.GetComponent<SEHChaserLogic>().IsFinishAtk();
        }
        return false;
    }

    public void ForceQuit()
    {
        if (this.mEChaseType == SEHGameChaseManager.EChaseType.None)
        {
            return;
        }
        // The state is set first, so a pending camera callback from Start sees a changed state and
        // only restores the main camera.
        this.SetChaseType(SEHGameChaseManager.EChaseType.None);
        if (this.mObjChase != null)
        {
            UnityEngine.Object.Destroy(this.mObjChase);
        }
    }

    private void SetChaseType(SEHGameChaseManager.EChaseType type)
    {
        // Re-entering the current state is ignored, so repeated Init or SetEnd calls do not
        // restart it.
        if (this.mEChaseType == type)
        {
            return;
        }
        this.mEChaseType = type;
        switch (type)
        {
            case SEHGameChaseManager.EChaseType.Start:
                if (this.mPlayer == null)
                {
                    return;
                }
                if (this.mObjChase != null)
                {
                    // Destroyed immediately so an old chaser cannot overlap the new one for the
                    // rest of the frame.
                    UnityEngine.Object.DestroyImmediate(this.mObjChase);
                }
                this.mObjRes = Resources.Load("Prefabs/Chaser/Chaser1");
                if (this.mObjRes != null)
                {
                    this.mObjChase = (UnityEngine.Object.Instantiate(this.mObjRes) as GameObject);
                }
                this.SetPlayerReady();
                if (SEHCameraManage.Instance != null)
                {
                    if (SEHCameraManage.Instance.pCamAround != null)
                    {
                        SEHCameraManage.Instance.pCamAround.gameObject.SetActive(true);
                        SEHCameraManage.Instance.pCamera.enabled = false;
                        SEHCameraManage.Instance.pCamAround.InitAround(SEHCameraManage.Instance.pCamera, this.mPlayer.transform, Vector3.zero, true, delegate (bool flag)
                        {
                            // The chase may have been quit while the camera was orbiting; in that
                            // case it only restores the normal camera instead of starting attacks.
                            if (this.mEChaseType != SEHGameChaseManager.EChaseType.Start)
                            {
                                SEHCameraManage.Instance.pCamera.enabled = true;
                                SEHCameraManage.Instance.pCamAround.ResetTrans();
                                return;
                            }
                            this.mPlayer.SituDontMove();
                            this.SetChaseType(SEHGameChaseManager.EChaseType.Chase);
                        }, 100f);
                    }
                }
                break;
            case SEHGameChaseManager.EChaseType.Chase:
                if (this.mObjChase != null)
                {
                    SEHChaserLogic logic = this.mObjChase.GetComponent<SEHChaserLogic>();
                    if (logic == null)
                    {
                        // Adds the component if the prefab lacks it, so Init always has a logic to
                        // start.
                        logic = this.mObjChase.AddComponent<SEHChaserLogic>();
                    }
                    logic.Init();
                }
                break;
            case SEHGameChaseManager.EChaseType.End:
                GameInterface.Instance.StartCoroutine(this.DealyResume());
                break;
        }
    }

    private void SetPlayerReady()
    {
        this.mPlayer.SituDontMove();
        this.mPlayer.ActiveForceGround();
    }

    private IEnumerator DealyResume()
    {
        yield return new WaitForSeconds(2f);
        // If the player died during the wait, the state is put back to Chase directly, without
        // re-initialising the chaser, so a later SetEnd can enter End again.
        if (this.mPlayer.IsPlayerDie())
        {
            this.mEChaseType = SEHGameChaseManager.EChaseType.Chase;
        }
        else
        {
            if (this.mObjChase != null)
            {
                UnityEngine.Object.Destroy(this.mObjChase);
            }
            if (this.mPlayer != null)
            {
                if (SEHCameraManage.Instance != null)
                {
                    if (SEHCameraManage.Instance.pCamAround != null)
                    {
                        this.SetPlayerReady();
                        SEHCameraManage.Instance.pCamAround.InitAround(null, this.mPlayer.transform, Vector3.zero, false, delegate (bool flag)
                        {
                            this.mPlayer.SituDontMove();
                            SEHCameraManage.Instance.pCamera.enabled = true;
                            SEHCameraManage.Instance.pCamAround.ResetTrans();
                        }, 100f);
                    }
                }
            }
            // Runs even without a camera, so the finish point is always set on this path.
            RoadCalManager.Instance.SetFinishPoint();
            this.SetChaseType(SEHGameChaseManager.EChaseType.None);
        }
        yield break;
    }

    public Transform CreateAtk(string name)
    {
        // Attack prefabs are pooled as effects, with the type name as both the pool key and the
        // file under the Chaser folder.
        return GameSpawnManager.Instance.SpawnEffect(name, SEHGameChaseManager.PATH + name, 1);
    }

    public enum EChaseType
    {
        None,
        Start,
        Chase,
        End
    }
}
