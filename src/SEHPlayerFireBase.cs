/*
 * Base for player projectiles. Each fixed step it moves forward a fixed amount and expires after 2
 * seconds or at 200 units from the player. On trigger contact it picks a reaction from the other
 * collider's layer. Every handled hit spawns a hit effect at the contact point, then calls a
 * virtual hook that subclasses use for damage and despawning. mTime is reset in OnEnable, so a
 * pooled projectile gets a full lifetime on reuse.
 */
using UnityEngine;
using RewrieteInspector;

public class SEHPlayerFireBase : MonoBehaviour
{
    private Transform mTrans;
    private UserCtl mCharacter;
    protected UserCtl pCharacter
    {
        get { return mCharacter; }
    }
    /// <summary>
    ///  受击特效名称
    /// </summary>
    [Rename("受击特效名称")]
    public string pHitEftName;
    /// <summary>
    ///  速度
    /// </summary>
    [Rename("速度")]
    public float pSpeed = 100.0f;

    private float mTime;
    private void Awake()
    {
        mTrans = this.transform;
    }

    private void Start()
    {
        // Read in Start and retried each fixed step until the player exists; until then the
        // projectile does not move.
        mCharacter = SEHCharacterManager.Instance.pPlayer;
    }

    private void OnEnable()
    {
        mTime = 0;
    }
    /// <summary>
    /// Turns the projectile to face the given point, and its forward motion then follows that
    /// facing.
    /// </summary>
    public void SetDirPos(Vector3 dir)
    {
        mTrans.LookAt(dir);
    }

    private void FixedUpdate()
    {
        if (mCharacter == null)
        {
            mCharacter = SEHCharacterManager.Instance.pPlayer;
        }
        if (mCharacter == null)
        {
            return;
        }
        OnFixedUpdate();
        RewriteFixedUpdate();
    }

    /// <summary>
    /// Moves pSpeed times 0.02 along local forward each step regardless of Time.deltaTime (2 units
    /// at speed 100), while the lifetime counts Time.deltaTime.
    /// </summary>
    private void OnFixedUpdate()
    {
        //移动
        this.transform.Translate(Vector3.forward * pSpeed * 0.02f);
        mTime += Time.deltaTime;
        if (Vector3.Distance(mTrans.position, mCharacter.transform.position) > 200 || mTime >= 2)
        {
            this.gameObject.SetActive(false);
            GameSpawnManager.Instance.DespawnEffect(this.gameObject);
        }
    }

    protected virtual void RewriteFixedUpdate()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        // Closest point on the other collider's bounds to the projectile, used as the hit effect
        // position.
        Vector3 dir = other.ClosestPointOnBounds(mTrans.position);
        if (other.transform.gameObject.layer == 15)  //BossPart 火球打Boss层
        {
            HitEffect(dir);
            RewriteHitBoss(other);
        }
        else if (other.transform.gameObject.layer == 16)    //怪物层  火球打Boss自己多段层
        {
            SEHBossSon bossSon = other.transform.gameObject.GetComponent<SEHBossSon>();
            bossSon.SetShowType(SEHBossSon.ShowType.Die);
            HitEffect(dir);
            RewriteHitBossAI(other);
            PlayMonsterHitAudio();
        }
        else if (other.transform.gameObject.layer == 19)        //怪物层  火球打怪物里程碑怪物
        {
            // Layer 19 colliders count only with the ItemMonster tag, and the task counter is
            // bumped before checking which kind of monster was hit.
            if (other.transform.tag != "ItemMonster")
                return;
            TaskCalManager.Instance.Collision(TaskCalType.Monster, 1);
            var ai = other.gameObject.GetComponent<AiSimplenessCollider>();
            if (ai != null)
            {
                ai.ChangeBossDie(true);
                PlayMonsterHitAudio();
            }
            else
            {
                // Without an AiSimplenessCollider, the ItemBase is looked for seven parents above
                // the collider.
                GameObject item = other.transform.parent.parent.parent.parent.parent.parent.parent.gameObject;
                ItemBase itemBase = item.GetComponent<ItemBase>();
                if (itemBase != null)
                {
                    itemBase.SetRobotBehaviour(Robot2Behaviour.Die);
                }
            }
            HitEffect(dir);
            RewriteHitItem(other);
        }
        else if (other.transform.gameObject.layer == 13)        //火球打地面层   里程碑填充物
        {
            HitEffect(dir);
            RewriteHitGround(other);
        }
    }

    protected virtual void RewriteHitBoss(Collider other)
    {
    }

    protected virtual void RewriteHitBossAI(Collider other)
    {
    }

    protected virtual void RewriteHitItem(Collider other)
    {
    }

    protected virtual void RewriteHitGround(Collider other)
    {
    }

    private void HitEffect(Vector3 _effPos)
    {
        string eftName = pHitEftName;
        if (string.IsNullOrEmpty(eftName))
        {
            eftName = "EScene_01_032";
        }
        // Falls back to a default effect name when pHitEftName is empty; effects load from the
        // Effects_WuLinHd prefab folder.
        var trans = GameSpawnManager.Instance.SpawnEffect(eftName, "Prefabs/Effects_WuLinHd/" + eftName, 1);
        trans.transform.position = _effPos;
    }

    /// <summary>
    /// 打怪物音效
    /// </summary>
    private void PlayMonsterHitAudio()
    {
        // Random.Range with ints excludes the upper bound, so each of the two sounds plays half
        // the time.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            SEHAudioManager.Instance.PlayAudio("scare1", false, true, AudioType.Sound);
        }
        else
        {
            SEHAudioManager.Instance.PlayAudio("scare2", false, true, AudioType.Sound);
        }
    }
}
