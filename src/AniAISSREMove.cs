/*
 * Moves this object from the position recorded in Init toward a destination given by
 * SetDestination, and plays idle or action clips on the Animation of its first child. Each
 * UpdateBehaviour call advances the move by the fixed step AniBase.FIXDEATTIME over MoveTime, and
 * SetActionState picks which clip plays.
 */
using UnityEngine;

/// <summary>
/// 平移，穿针引线，自吸，自旋
/// </summary>
public class AniAISSREMove : AniSelfSuckRotEffect
{
    protected const string Action = "Action";
    private Vector3 DesV3, SrcV3;

    private float MoveTime = 0.15f;
    private bool moveFlag;
    private float curMoveTime;
    protected Animation NodeAni;
    protected string ActionName;

    public override void Init()
    {
        base.Init();
        SrcV3 = this.transform.position;
        moveFlag = false;
        curMoveTime = 0;
        // Needs at least one child carrying an Animation, because NodeAni is used without a null
        // check.
        NodeAni = this.transform.GetChild(0).GetComponent<Animation>();
        foreach (AnimationState anim in NodeAni)
        {
            // Idle is checked first, so a clip whose name contains both keys becomes IdleName.
            if (anim.name.Contains(IdleKeyName))
                IdleName = anim.name;
            else if (anim.name.Contains(Action))
                ActionName = anim.name;
        }
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);
        if (moveFlag)
        {
            curMoveTime += AniBase.FIXDEATTIME;
            // Lerp clamps its fraction at 1, so once curMoveTime reaches 0.15 the position equals
            // DesV3 exactly and the equality test below can end the move.
            this.transform.position = Vector3.Lerp(SrcV3, DesV3, curMoveTime / MoveTime);
            if (Vector3.Distance(this.transform.position, DesV3) == 0)
            {
                moveFlag = false;
            }
        }
    }

    public void SetDestination(Vector3 v3)
    {
        DesV3 = v3;
        moveFlag = true;
    }

    public void SetActionState(AniAnimationType aani)
    {
        switch (aani)
        {
            case AniAnimationType.Idle:
                NodeAni.Play(IdleName);
                break;
            // Any other enum value plays nothing.
            case AniAnimationType.Action:
                NodeAni.Play(ActionName);
                break;
        }
    }
}
