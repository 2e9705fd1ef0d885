using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// One row of the character table. The pipe-separated string columns are parsed into lists on first
/// read and cached for the life of the row.
/// </summary>
public class SEHCharacterData : ConfigDataT<SEHCharacterData>
{
    private static readonly string CONFIG_PATH = "Data/XML/SEH/SEHCharacterData";
    public static readonly string fileName = CONFIG_PATH;


    //角色ID	角色名字	可移动左右最大距离	左右滑动速度(不同Range)	跑步动画速度	飞行力度(不循环)   游戏中的体型  角色展示的初始大小

    List<float> mLstRunAnimSpeed = null;
    List<float> mLstSpeedCoefficient = null;

    /// <summary>
    /// A value of -11 on every axis is the marker for "not built yet". A configured fire position
    /// of exactly (-11, -11, -11) would be rebuilt on every read.
    /// </summary>
    Vector3 mFirePos = Vector3.one * -11;

    /// <summary>
    /// 角色ID
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// 角色名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 可移动左右最大距离
    /// </summary>
    public float fMoveSpeed { get; set; }
    /// <summary>
    /// 左右滑动速度(显示用)
    /// </summary>
    public List<float> pListSideMoveSpeed { get; set; }
    /// <summary>
    /// 跑步动画速度
    /// </summary>
    public string strRunAnimSpeed { get; set; }
    /// <summary>
    /// The list is parsed once and cached, so later changes to strRunAnimSpeed are not picked up.
    /// An empty or malformed segment, such as a trailing '|', makes float.Parse throw.
    /// </summary>
    public List<float> pLstRunAnimSpeed
    {
        get
        {
            if (mLstRunAnimSpeed == null)
            {
                // float.Parse uses the invariant culture, so "1.5" reads the same in every locale.
                string[] strArrTemp = this.strRunAnimSpeed.Split('|');
                float[] fArrTemp = new float[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = float.Parse(strArrTemp[i], System.Globalization.CultureInfo.InvariantCulture);
                }
                mLstRunAnimSpeed = new List<float>(fArrTemp);
            }
            return mLstRunAnimSpeed;
        }
    }

    /// <summary>
    /// 速度变化系数
    /// </summary>
    public string strSpeedCoefficient { get; set; }
    /// <summary>
    /// This works the same way as pLstRunAnimSpeed. The parse happens once and is cached, and a bad
    /// segment throws on first access.
    /// </summary>
    public List<float> pLstSpeedCoefficient
    {
        get
        {
            if (mLstSpeedCoefficient == null)
            {
                string[] strArrTemp = this.strSpeedCoefficient.Split('|');
                float[] fArrTemp = new float[strArrTemp.Length];
                for (int i = 0; i < strArrTemp.Length; i++)
                {
                    fArrTemp[i] = float.Parse(strArrTemp[i], System.Globalization.CultureInfo.InvariantCulture);
                }
                mLstSpeedCoefficient = new List<float>(fArrTemp);
            }
            return mLstSpeedCoefficient;
        }
    }

    /// <summary>
    /// 跳跃左右移动速度
    /// </summary>
    public List<float> pJumpMoveSpeed { get; set; }
    /// <summary>
    /// 下落速度
    /// </summary>
    public float fNaturalDownSpeed { get; set; }
    /// <summary>
    /// 跳跃向上速度
    /// </summary>
    public List<float> pJumpUpSpeed { get; set; }
    /// <summary>
    /// 跳跃下坠速度
    /// </summary>
    public List<float> pJumpDownSpeed { get; set; }
    /// <summary>
    /// 翻滚速度
    /// </summary>
    public float fJumpRollSpeed { get; set; }
    /// <summary>
    /// 加速值
    /// </summary>
    public float fSpeedUpValue { get; set; }
    /// <summary>
    /// 火炮增加速度
    /// </summary>
    public float fAddCannonSpeed { get; set; }
    /// <summary>
    /// 翻滚加速值
    /// </summary>
    public float pRollSpeedUp { get; set; }
    /// <summary>
    /// 飞檐走壁的穿越速度
    /// </summary>
    public int pPassSpeedIndex { get; set; }
    /// <summary>
    /// 攻击特效名称
    /// </summary>
    public string pFireEftName { get; set; }
    /// <summary>
    /// 攻击特效位置
    /// </summary>
    public List<float> pFirePos { get; set; }
    /// <summary>
    /// This needs at least three entries in pFirePos, in x, y, z order. Fewer entries throw on
    /// first access.
    /// </summary>
    public Vector3 GetFirePos
    {
        get
        {
            if (mFirePos == Vector3.one * -11)
            {
                mFirePos = new Vector3(pFirePos[0], pFirePos[1], pFirePos[2]);
            }
            return mFirePos;
        }
    }

    /// <summary>
    /// 角色左右移动动画速度
    /// </summary>
    public List<float> pLRAniSpeed { get; set; }
    /// <summary>
    /// 进入左右移动区域的位置跑步时间
    /// </summary>
    public List<float> pLRPosStartTimeSpeed { get; set; }
    /// <summary>
    /// 离开时间
    /// </summary>
    public List<float> pLRPosMiddleTimeSpeed { get; set; }
    /// <summary>
    /// 游戏中的体型
    /// </summary>
    public float pModelGameScale { get; set; }
    /// <summary>
    /// 角色展示立绘的初始 大小
    /// </summary>
    public float pModelStartScale { get; set; }
    public List<float> pJump1AniSpeed { get; set; }
    public List<float> pJump2AniSpeed { get; set; }
    public List<float> pJump3AniSpeed { get; set; }



}
