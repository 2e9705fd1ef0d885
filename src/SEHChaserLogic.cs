/*
 * Drives the chaser that follows far behind the player and throws a fixed sequence of attacks.
 * Init picks one random SEHChaserData entry and takes its list of attack strings. FixedUpdate
 * keeps the chaser 100 units behind the player, and Update fires the next string every 0.8 s.
 * AtkLogic parses each string into a type and lanes, and DisplayAtk places and spawns one attack
 * per lane through SEHGameChaseManager. When the list runs out, the chase on the player is
 * switched off and everything stops through LockStatue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SEHChaserLogic : MonoBehaviour
{
    /// <summary>
    /// Lazily built on first use and shared by all instances; it maps attack type names to the
    /// height cases in DisplayAtk.
    /// </summary>
    private static Dictionary<string, int> sAtkTypeMap;

    /// <summary>
    /// Seconds between attacks.
    /// </summary>
    private float mAtkTotal = 0.8f;

    private List<string> mListType = new List<string>();

    /// <summary>
    /// Lane offset on x: lane 1 sits at +4.5, lane 2 at 0 and lane 3 at -4.5.
    /// </summary>
    private float mPosEdge = 4.5f;

    private Transform mTrans;

    private float mAtkTimer;

    private int mAtkIndex;

    /// <summary>
    /// Set when an attack starts and cleared when it has been placed or has failed; while set, the
    /// interval timer does not run.
    /// </summary>
    private bool mIsAtk;

    private bool mAtkDone;

    private UserCtl mPlayer;

    private void Awake()
    {
        this.mTrans = base.transform;
    }

    public void Init()
    {
        this.mListType = new List<string>();
        // Every entry is equally likely; with no config entries the list stays empty and
        // LockStatue halts the chaser.
        List<int> keys = new List<int>(ConfigDataT<SEHChaserData>.dataMap.Keys);
        if (keys.Count > 0)
        {
            int id = UnityEngine.Random.Range(0, keys.Count);
            this.mListType = ConfigDataT<SEHChaserData>.dataMap[keys[id]].pAtkType;
        }
        this.mAtkIndex = 0;
        this.mIsAtk = false;
        this.mAtkDone = false;
        this.mPlayer = SEHCharacterManager.Instance.pPlayer;
        // Without a player, LockStatue also returns true, so the chaser stays still.
        if (this.mPlayer != null)
        {
            this.mTrans.rotation = Quaternion.identity;
            this.mTrans.localScale = Vector3.one;
        }
    }

    private void FixedUpdate()
    {
        if (this.LockStatue())
        {
            return;
        }
        // The chaser's x is always centred and its height sits just above the player's ground.
        this.mTrans.position = new Vector3(0f, this.mPlayer.pGroundHeight + 0.1f, this.mPlayer.transform.position.z - 100f);
    }

    private void Update()
    {
        if (this.LockStatue())
        {
            return;
        }
        if (!this.mIsAtk)
        {
            this.mAtkTimer += Time.deltaTime;
            if (this.mAtkTimer >= this.mAtkTotal)
            {
                this.mAtkTimer = 0f;
                this.mIsAtk = true;
                this.AtkLogic();
            }
        }
    }

    /// <summary>
    /// True when there is no player, the player is dead, there are no attack strings, or the
    /// sequence has ended; it pauses both movement and attack timing.
    /// </summary>
    private bool LockStatue()
    {
        if (this.mPlayer == null)
        {
            return true;
        }
        if (this.mPlayer.IsPlayerDie() || this.mListType.Count < 1 || this.mAtkDone)
        {
            return true;
        }
        return false;
    }

    public bool IsFinishAtk()
    {
        // True once every entry has been used; an empty list gives -1 as the last index, so it is
        // true at once.
        if (this.mAtkIndex > this.mListType.Count - 1)
        {
            return true;
        }
        return false;
    }

    private void AtkLogic()
    {
        if (this.IsFinishAtk())
        {
            this.mAtkDone = true;
            this.mPlayer.ActiveChase(false);
            return;
        }
        try
        {
            // Entries take the form type|lanes, for example Axe|101, which spawns axes in lanes 1
            // and 3.
            string[] datas = this.mListType[this.mAtkIndex].Split(new char[]
            {
                '|'
            });
            // The index moves on before parsing, so a bad entry is skipped rather than retried.
            this.mAtkIndex++;
            string atkType = datas[0];
            if (string.IsNullOrEmpty(atkType))
            {
                Debug.LogError("atkType is Null");
                this.mIsAtk = false;
            }
            else
            {
                // An entry without a '|' throws here; the catch logs it and clears mIsAtk so the
                // next entry is tried.
                string stoneType = datas[1];
                if (string.IsNullOrEmpty(stoneType))
                {
                    // With no lane digits given, the attack goes only to the middle lane.
                    stoneType = "010";
                }
                if (atkType.Equals("Wood"))
                {
                    // Wood ignores the lane digits and uses the special road id 6, which is
                    // centred like lane 2.
                    this.DisplayAtk(atkType, 6);
                }
                else
                {
                    char[] roads = stoneType.ToCharArray();
                    // Any character other than '0' enables that lane; the string is read by
                    // position, so it needs at least three characters.
                    if (!roads[0].Equals('0'))
                    {
                        this.DisplayAtk(atkType, 1);
                    }
                    if (!roads[1].Equals('0'))
                    {
                        this.DisplayAtk(atkType, 2);
                    }
                    if (!roads[2].Equals('0'))
                    {
                        this.DisplayAtk(atkType, 3);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
            this.mIsAtk = false;
        }
    }

    private void DisplayAtk(string atkType, int roadId)
    {
        // Starts from the chaser's position, so z is 100 behind the player before the 5-unit push
        // forward below.
        Vector3 atkPos = this.mTrans.position;
        bool createFlag = false;
        int index;
        switch (roadId)
        {
            case 1:
                atkPos.x = this.mPosEdge;
                createFlag = true;
                break;
            case 2:
                atkPos.x = 0f;
                createFlag = true;
                break;
            case 3:
                atkPos.x = -this.mPosEdge;
                createFlag = true;
                break;
            case 6:
                atkPos.x = 0f;
                createFlag = true;
                break;
        }
        string text = atkType;
        if (text != null)
        {
            Dictionary<string, int> dictionary;

            if ((dictionary = sAtkTypeMap) == null)
            {
                var item = new Dictionary<string, int>(4)
                {
                    { "Axe", 0 },
                    { "Net", 1 },
                    { "Wheel", 2 },
                    { "Wood", 3 }
                };
                dictionary = (sAtkTypeMap = item);
            }
            // Each type gets a fixed height above the player's ground: Axe 2, Net 3, Wheel 4, Wood
            // 7. An unknown type keeps the chaser's own height.
            if (dictionary.TryGetValue(text, out index))
            {
                switch (index)
                {
                    case 0:
                        atkPos.y = this.mPlayer.pGroundHeight + 2f;
                        break;
                    case 1:
                        atkPos.y = this.mPlayer.pGroundHeight + 3f;
                        break;
                    case 2:
                        atkPos.y = this.mPlayer.pGroundHeight + 4f;
                        break;
                    case 3:
                        atkPos.y = this.mPlayer.pGroundHeight + 7f;
                        break;
                }
            }
        }
        if (createFlag)
        {
            Transform atkObj = SingletonNoMono<SEHGameChaseManager>.Instance.CreateAtk(atkType);
            if (atkObj != null)
            {
                atkPos.z += 5f;
                atkObj.position = atkPos;
                atkObj.localRotation = Quaternion.identity;
                atkObj.localScale = Vector3.one;
            }
        }
        // Cleared for each lane placed, which lets the timer run again for the next entry.
        this.mIsAtk = false;
    }
}
