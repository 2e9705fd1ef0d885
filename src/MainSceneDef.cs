/*
 * Holds fixed camera, role, shadow and prop placement values for the main scene, plus per-role
 * timing lookups and an idle voice loop. A role id is matched against pRoleName to get a slot
 * index. That index selects a duration from the bored, hungry, dirty or happy table, falling back
 * to slot 0. Voice playback starts a coroutine on GameInterface.Instance that plays one random
 * clip from the role's RCRoleInfoData audio list every ten seconds until it is stopped.
 */
using System.Collections;
using UnityEngine;

public class MainSceneDef : SingletonNoMono<MainSceneDef>
{
    //实时当前位置
    public Vector3 pCurPos { get; set; }

    //实时当前角度
    public Vector3 pCurAng { get; set; }

    //背包位置
    public readonly Vector3 pCameraParentPosition = Vector3.zero;
    //背包角度
    public readonly Vector3 pCameraParentRotation = new Vector3(0, -90, 0);
    //角色选择选中位置
    public readonly Vector3 pCameraSelectPosition = new Vector3(-1.28f, 7.16f, 0.48f);

    public readonly float pCameraSLGView = 27f;
    public readonly float pCameraSelectView = 70f;

    /// <summary>
    /// 原始坐标
    /// </summary>
    public readonly Vector3 pCamOriginPos = new Vector3(9.4f, 6.19f, -12.4f);
    /// <summary>
    /// 原始旋转
    /// </summary>
    public readonly Vector3 pCamOriginRota = new Vector3(2.6f, -31.4f, 0);

    public readonly float pCameraMainView = 48f;
    public readonly Vector3 pCamUpRolePos = new Vector3(1.4f, 3.7f, 0);
    public readonly Vector3 pCamUpRoleRota = new Vector3(-14.5f, -90f, 0);

    /// <summary>
    /// 主界面角色
    /// </summary>
    public readonly Vector3[] pCamRole = new Vector3[]
    {
        new Vector3(-0.32f, 1.95f, -3.95f),
        new Vector3(-0.32f, 1.95f, -3.95f),
        new Vector3(-0.32f, 1.95f, -3.95f),
        new Vector3(-0.32f, 1.95f, -3.95f),
    };

    /// <summary>
    /// 主界面角色
    /// </summary>
    public readonly Vector3[] pCamRota = new Vector3[]
    {
        new Vector3(5.026742f, 5.106647f, 0.7140359f),
        new Vector3(5.026742f, 5.106647f, 0.7140359f),
        new Vector3(5.026742f, 5.106647f, 0.7140359f),
        new Vector3(5.026742f, 5.106647f, 0.7140359f),
    };

    /// <summary>
    /// 站立时角色的位置
    /// </summary>
    public readonly Vector3[] pRolePos = new Vector3[]
    {
        new Vector3(-4.7f, 0.34f, 8.89f),
        new Vector3(-0.094f, 2.733f, 11.092f),
        new Vector3(-5.71f, 5.72f, 13.69f),
        new Vector3(-1.221f, 8.46f, 11.668f),
    };

    /// <summary>
    /// 站立时角色的角度
    /// </summary>
    public readonly Vector3[] pRoleRota = new Vector3[]
    {
        new Vector3(0, 0, 0),
        new Vector3(0, 24.54f, 0),
        new Vector3(0, 0, 0),
        new Vector3(0, 35.98f, 0),
    };

    /// <summary>
    /// 角色名称
    /// </summary>
    public int[] pRoleName = new int[]
    {
        1101,
        2101,
        3101,
        4101,
        5101
    };

    /// <summary>
    /// ShadowObj位置
    /// </summary>
    public readonly Vector3[] pShadowObjPos = new Vector3[]
    {
        new Vector3(0.21f, 0.1f, 0.27f),
        new Vector3(0.21f, 0.1f, 0.27f),
        new Vector3(0.21f, 0.1f, 0.27f),
        new Vector3(0.21f, 0.1f, 0.27f),
        new Vector3(0.21f, 0.1f, 0.27f),
    };

    /// <summary>
    /// ShadowObj角度
    /// </summary>
    public readonly Vector3[] pShadowObjRota = new Vector3[]
    {
        new Vector3(0, -156.12f, 0),
        new Vector3(0, -156.12f, 0),
        new Vector3(0, -156.12f, 0),
        new Vector3(0, -156.12f, 0),
        new Vector3(0, -156.12f, 0),
    };

    /// <summary>
    /// ShadowObj缩放大小
    /// </summary>
    public readonly Vector3[] pShadowObjScale = new Vector3[]
    {
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
    };

    /// <summary>
    /// ShadowCamera位置
    /// </summary>
    public readonly Vector3[] pShadowCamPos = new Vector3[]
    {
        new Vector3(-0.412f, 0.91f, -2.055f),
        new Vector3(-0.412f, 0.91f, -2.055f),
        new Vector3(-0.412f, 0.91f, -2.055f),
        new Vector3(-0.412f, 0.91f, -2.055f),
        new Vector3(-0.412f, 0.91f, -2.055f),
    };

    /// <summary>
    /// ShadowCamera角度
    /// </summary>
    public readonly Vector3[] pShadowCamRota = new Vector3[]
    {
        new Vector3(0, 12.9312f, 0),
        new Vector3(0, 12.9312f, 0),
        new Vector3(0, 12.9312f, 0),
        new Vector3(0, 12.9312f, 0),
        new Vector3(0, 12.9312f, 0),
    };

    /// <summary>
    /// 饥饿状态下，显示的道具位置
    /// </summary>
    public readonly Vector3[] pFeedPropPos = new Vector3[]
    {
        new Vector3(0, 0.05f, -0.05f),
        new Vector3(0.04f, 0.05f, -0.07f),
        new Vector3(0, 0f, 0f),
        new Vector3(0, 0.055f, -0.817f),
    };

    /// <summary>
    /// 无聊状态下，显示的道具位置
    /// </summary>
    public readonly Vector3[] pPlayPropPos = new Vector3[]
    {
        new Vector3(0, 0f, 0f),
        new Vector3(0, 0f, 0f),
        new Vector3(0, 0f, 0f),
        new Vector3(0, 0f, 0f),
    };

    /// <summary>
    /// 肮脏状态下，显示的道具位置
    /// </summary>
    public readonly Vector3[] pBathPropPos = new Vector3[]
    {
        new Vector3(0, 0f, 0f),
        new Vector3(0.09f, 0.02f, -0.07f),
        new Vector3(0, 0f, 0f),
        new Vector3(0, -0.2f, -0.03f),
    };

    /// <summary>
    /// 气泡坐标
    /// </summary>
    public Vector2[] pMoodOffsetPos =
    {
        new Vector2(179.0f, 508.0f),
        new Vector2(161.0f, 460.0f),
        new Vector2(136.0f, 525.875f),
        new Vector2(160.0f, 446.0f),
    };

    /// <summary>
    /// One value per slot, slots 0 to 3. pRoleName has five entries, so the fifth role's index 4
    /// has no entry here and GetLastTime reads slot 0 for it.
    /// </summary>
    private readonly float[] mBoredLastTime = new float[]
    {
        4.4f,
        3.3000002f,
        4.33f,
        2.5f
    };
    /// <summary>
    /// The hungry, dirty and happy tables follow the same four-slot layout as mBoredLastTime and
    /// are read only through GetLastTime.
    /// </summary>
    private readonly float[] mHungryLastTime = new float[]
    {
        3.34f,
        4.09f,
        5.43f,
        2.42f
    };
    private readonly float[] mDirtyLastTime = new float[]
    {
        3.3799999f,
        4.13f,
        2.48f,
        3.3899999f
    };
    private readonly float[] mHappyLastTime = new float[]
    {
        4.33f,
        3.1799998f,
        3.46f,
        2.3899999f
    };

    /// <summary>
    /// Linear search of pRoleName that returns the first matching index, or 0 when nothing matches,
    /// so an unknown id cannot be told apart from 1101. For example, 3101 gives 2.
    /// </summary>
    public int GetRoleIndex(int roleName)
    {
        int Id = 0;
        for (int i = 0, max = pRoleName.Length; i < max; i++)
        {
            if (pRoleName[i] == roleName)
            {
                Id = i;
                break;
            }
        }
        return Id;
    }

    /// <summary>
    /// These four getters take a role id, not a slot; GetHungryTime(3101) maps to slot 2 and
    /// returns 5.43.
    /// </summary>
    public float GetBoredTime(int roleId)
    {
        return GetLastTime(mBoredLastTime, roleId);
    }
    public float GetHungryTime(int roleId)
    {
        return GetLastTime(mHungryLastTime, roleId);
    }
    public float GetDirtyTime(int roleId)
    {
        return GetLastTime(mDirtyLastTime, roleId);
    }
    public float GetHappyTime(int roleId)
    {
        return GetLastTime(mHappyLastTime, roleId);
    }

    /// <summary>
    /// A slot with no entry uses the values of slot 0, as an unknown id does.
    /// </summary>
    private float GetLastTime(float[] times, int roleId)
    {
        int index = GetRoleIndex(roleId);
        return index < times.Length ? times[index] : times[0];
    }

    #region 声音相关

    /// <summary>
    /// Each call starts a fresh coroutine and overwrites mCoroutine, so only the most recently
    /// started loop can be stopped through it.
    /// </summary>
    public void PlayIdleRoleAudio(int roleId)
    {
        mCoroutine = RoleAudio(roleId);
        GameInterface.Instance.StartCoroutine(mCoroutine);
    }

    IEnumerator RoleAudio(int roleId)
    {
        // The first clip plays ten seconds after the loop starts, not at once.
        yield return new WaitForSeconds(10.0f);
        CommonAudio(roleId);
        // The loop does not repeat inside one coroutine; each ten-second cycle is a new coroutine,
        // which is then stored in mCoroutine.
        PlayIdleRoleAudio(roleId);
    }

    /// <summary>
    /// Set by PlayIdleRoleAudio and read only by StopIdleRoleAudio; it is null until the first loop
    /// starts.
    /// </summary>
    IEnumerator mCoroutine;
    public void StopIdleRoleAudio(int roleId)
    {
        // Stopping by the stored IEnumerator halts the pending wait; clips already playing are
        // then stopped one by one from the role's audio list.
        if(mCoroutine != null)
            GameInterface.Instance.StopCoroutine(mCoroutine);

        // The role id is used directly as the RCRoleInfoData key.
        var list = ConfigDataT<RCRoleInfoData>.dataMap[roleId].audio;
        foreach (var item in list)
        {
            SEHAudioManager.Instance.StopAudio(item);
        }
    }

    /// <summary>
    /// Plays a clip right away, then begins the ten-second idle loop.
    /// </summary>
    public void PlaySwitchRoleAudio(int roleId)
    {
        CommonAudio(roleId);
        PlayIdleRoleAudio(roleId);
    }

    void CommonAudio(int roleId)
    {
        var list = ConfigDataT<RCRoleInfoData>.dataMap[roleId].audio;
        // Unity's integer Random.Range excludes the upper bound, so the index stays below
        // list.Count.
        int index = Random.Range(0, list.Count);
        SEHAudioManager.Instance.PlayAudio(list[index], false, true, AudioType.Sound);
    }

    public void StopAllRoleAudio()
    {
        // Each call also stops the stored coroutine again; after the first call nothing is left to
        // stop, but each role's clips are still stopped from its own list.
        foreach(var item in pRoleName)
        {
            StopIdleRoleAudio(item);
        }
    }
    #endregion
}
