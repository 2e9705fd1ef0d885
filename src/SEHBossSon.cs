/*
 * Summoned minion that resets its model under itself on each enable and tracks the player
 * singleton in FixedUpdate. In the Die state it flies off in a random direction while spinning. It
 * disables itself once it is 300 units from the player or more than 20 units behind the player
 * along z. SetShowType switches state, and entering Die picks the flight direction and reparents
 * the model under the spinning RotParent. FallDown and ComeOut do nothing here.
 */
using UnityEngine;

/// <summary>
/// 召唤小boss相关接口
/// </summary>
public class SEHBossSon : MonoBehaviour
{
    public enum ShowType
    {
        FallDown = 0,   //从天而降
        ComeOut = 1,    //从地下出现
        Die = 2,        //死亡
    }

    private ShowType m_showType = ShowType.FallDown;

    private bool m_bIsGround = false;
    private CharacterController m_controller;
    private float m_fDieSpeed = 150;
    private Animator m_modelAnim;
    private GameObject m_modelObj;
    private Vector3 m_curVelocity;

    private float m_fTime = 0;

    private GameObject m_rotObj;
    private Vector3 m_dieDir;

    //hp
    private int mHpId = 0;
    private BloodBase mBlood = new BloodBase();

    private void Start()
    {

    }

    private void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        // Children are looked up once, using the null animator as the first-time test; the pose
        // reset below runs on every enable.
        if (m_modelAnim == null)
        {
            m_modelObj = transform.Find("Model").gameObject;
            m_modelAnim = m_modelObj.GetComponent<Animator>();
            m_rotObj = transform.Find("RotParent").gameObject;
        }
        m_rotObj.transform.eulerAngles = Vector3.zero;
        // Reparenting the model back here undoes the Die setup, which a reused instance may still
        // carry under RotParent.
        m_modelObj.transform.parent = transform;
        m_modelObj.transform.localEulerAngles = new Vector3(0, 180, 0);
        m_modelObj.transform.localPosition = Vector3.zero;
    }

    private void FixedUpdate()
    {
        UserCtl userCtl = SEHCharacterManager.Instance.pPlayer;
        if (userCtl == null)
        {
            return;
        }

        switch (m_showType)
        {
            case ShowType.FallDown:
                break;
            case ShowType.ComeOut:
                break;
            case ShowType.Die:
                Quaternion qua = Quaternion.Euler(m_dieDir);
                // Speed is scaled by a fixed 0.02 rather than deltaTime, so at 150 the minion
                // moves 3 units per physics step whatever the step length.
                transform.position += qua * Vector3.forward * m_fDieSpeed * 0.02f;
                // Spins the rotation parent 20 degrees per step about its local z axis, carrying
                // the model with it.
                m_rotObj.transform.Rotate(Vector3.forward * 20);
                if (Vector3.Distance(userCtl.transform.position,transform.position) > 300)
                {
                    m_modelObj.transform.parent = transform;
                    gameObject.SetActive(false);
                }
                break;
        }

        // This check runs in every state, so a falling or emerging minion is also disabled once
        // the player is more than 20 units ahead in z.
        if (userCtl.transform.position.z - transform.position.z > 20)
        {
            //精灵落后角色超过20个单位之后回收，节约性能
            gameObject.SetActive(false);
        }
    }

    private void RayCheckGround()
    {
        // Casts 0.2 down from 0.5 above the pivot, so only surfaces between 0.3 and 0.5 above the
        // pivot are found; the method only ever sets the flag true.
        RaycastHit[] hitArry = Physics.RaycastAll(transform.position + new Vector3(0, 0.5f, 0), Vector3.down, 0.2f);
        foreach (RaycastHit hit in hitArry)
        {
            if (hit.transform.gameObject.layer == (int)(LayerType.Ground) || hit.transform.gameObject.layer == (int)(LayerType.Obstacle))
            {
                m_bIsGround = true;
                break;
            }
        }
    }

    public void SetShowType(ShowType _type)
    {
        m_showType = _type;
        switch (m_showType)
        {
            case ShowType.FallDown:
                break;
            case ShowType.ComeOut:
                break;
            case ShowType.Die:
                // Integer Random.Range excludes its upper bound, so pitch is -5 to -9 degrees
                // (aimed upward) and yaw is -20 to 19 degrees.
                m_dieDir = new Vector3(-Random.Range(5,10),Random.Range(-20,20),0);
                m_modelObj.transform.parent = m_rotObj.transform;
                break;
        }
    }

    /// <summary>
    /// 创建相应的血条
    /// </summary>
    private void CreateHpUI()
    {
        //血条
        SingletonNoMono<RCUILogic>.Instance.SetCreateMonsHp(out mHpId, transform);
        // The bar uses a maximum of 1, so a single point of health fills it.
        mBlood.pMaxHp = 1;
        mBlood.pCurHp = mBlood.pMaxHp;
    }

    /// <summary>
    /// 血条死亡显示并回收
    /// </summary>
    private void DisplayHpUI()
    {
        //血条死亡显示
        mBlood.pCurHp = 0;
        SingletonNoMono<RCUILogic>.Instance.SetRecycleMonsHp(mHpId, mBlood);
    }

    private void OnDisable()
    {
    }
}
