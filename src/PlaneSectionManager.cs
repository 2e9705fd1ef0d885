/*
 * MonoBehaviour bridge between the player plane and the shared section logic. After Init registers
 * it and SetActionStart(true) opens the gate, it sends the player's position and skill state to
 * CommonSectionLogic every frame. It also forwards prop and bullet spawn requests there.
 */
using UnityEngine;

public class PlaneSectionManager : MonoBehaviour
{
    private static PlaneSectionManager mInstance = null;

    public static PlaneSectionManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    private int RoleState;
    private Vector3 RolePosition;
    private bool ActionStart;

    public void SetActionStart(bool flag)
    {
        ActionStart = flag;
    }

    /// <summary>
    /// Instance stays null until this runs, so PlaneLogic and PlanePlayer spawn calls depend on it.
    /// </summary>
    public void Init()
    {
        mInstance = this;
        ActionStart = false;
    }

    #region System Method

    private void Update()
    {
        if (!ActionStart)
            return;
        if (PlanePlayer.Instance == null)
            return;

        RolePosition = PlanePlayer.Instance.transform.position;
        RoleState = PlanePlayer.Instance.GetSkill();

        // Does nothing further until CommonSectionLogic's InitStep6 has raised its flag.
        CommonSectionLogic.Instance.SectionLogicUpdate(RolePosition, RoleState);
    }

    #endregion

    #region External Function Call-back

    public Transform AddProp(string name, string path, Vector3 pos)
    {
        return CommonSectionLogic.Instance.AddProp(name, path, pos);
    }

    public Transform AddBullet(string name, string path, Vector3 pos)
    {
        return CommonSectionLogic.Instance.AddBullet(name, path, pos);
    }

    #endregion
}
