/*
 * Moves a thrown stone forward at the inherited pSpeed each physics step, while a small state
 * machine adds a bouncing vertical offset. OnInit starts it in Drop, where the offset grows
 * downward until a short downward raycast finds ground. SetStatue then flips the offset upward at
 * three quarters of its size, and Up wears it down again until it turns back into Drop. A landing
 * that is too slow leaves the stone in None, where it only slides forward.
 */
using UnityEngine;

public class ChaseAtkStone : ChaseAtkBase
{
    private Vector3 mVelocityVertical;

    private EBounceType mEBounceType;

    [RewrieteInspector.Rename("中心离地距离")]
    public float pDisOffGround = 2f;

    [RewrieteInspector.Rename("下落速度")]
    public float pDropSpeed = 3f;

    protected override void OnInit()
    {
        this.mVelocityVertical = Vector3.zero;
        SetStatue(EBounceType.Drop);
    }

    protected override void RewriteMoveLogic()
    {
        switch (this.mEBounceType)
        {
            case EBounceType.Drop:
                // The ray reaches only pDisOffGround and hits only layers in mask 8192, so the
                // stone counts as landed while its centre is that close to such ground.
                if (Physics.Raycast(this.mTrans.position, Vector3.down, this.pDisOffGround, 8192))
                {
                    this.SetStatue(EBounceType.Up);
                }
                else
                {
                    this.mVelocityVertical.y = this.mVelocityVertical.y - this.GetCalculate(this.pDropSpeed);
                }
                break;
            case EBounceType.Up:
                this.mVelocityVertical.y = this.mVelocityVertical.y - this.GetCalculate(this.pDropSpeed);
                if (this.mVelocityVertical.y <= 0f)
                {
                    this.SetStatue(EBounceType.Drop);
                }
                break;
        }
        // The vertical term is added as a raw displacement each step; with pDropSpeed 3 and a 0.02
        // s step it changes by 0.06 per step.
        this.mRigidBody.MovePosition(this.mTrans.position + this.pSpeed * Time.deltaTime + this.mVelocityVertical);
    }

    private void SetStatue(EBounceType type)
    {
        // Repeated calls for the current state do nothing, so Drop does not keep re-zeroing the
        // velocity.
        if (this.mEBounceType == type)
        {
            return;
        }
        this.mEBounceType = type;
        switch (type)
        {
            case EBounceType.None:
                break;
            case EBounceType.Drop:
                this.mVelocityVertical = Vector3.zero;
                break;
            case EBounceType.Up:
                // Example: landing at y -0.6 gives 0.45 upward. Landing at -0.08 is under 0.1, so
                // the stone moves to None, whose case does nothing, and it stops bouncing.
                if (Mathf.Abs(this.mVelocityVertical.y) < 0.1f)
                {
                    this.mVelocityVertical = Vector3.zero;
                    this.SetStatue(EBounceType.None);
                }
                else
                {
                    this.mVelocityVertical.y = Mathf.Abs(this.mVelocityVertical.y * 0.75f);
                }
                break;
        }
    }

    private float GetCalculate(float value)
    {
        return value * Time.deltaTime;
    }

    private enum EBounceType
    {
        None,
        Drop,
        Up
    }
}
