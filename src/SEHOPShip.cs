/*
 * Flies a pooled ship prop along a list of waypoints and hands it back to SEHOtherPropsLogic after
 * the last one. Each ship gets its own speed when created. ActiveShip places it at the first point
 * and targets the second, and each physics step turns toward the current target and moves toward
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SEHOPShip : SEHOtherPropsBase
{
    private List<Vector3> mListRP = new List<Vector3>();

    private Vector3 mDirection;

    private float mCurSpeed;

    private int mIndex;

    [RewrieteInspector.Rename("飞船速度")]
    public float pSpeed = 10f;

    [RewrieteInspector.Rename("速度浮动最大值")]
    public float pSpeedExVal = 6f;

    protected override void OnCreate()
    {
        // Example: with pSpeed 10 and pSpeedExVal 6, the speed falls between 4 and 16.
        this.mCurSpeed = this.pSpeed + UnityEngine.Random.Range(-this.pSpeedExVal, this.pSpeedExVal);
    }

    public void ActiveShip(List<Vector3> value)
    {
        this.mListRP = value;
        this.mTrans.position = this.mListRP[0];
        // Aiming at index 1 means a path needs at least two points.
        this.mIndex = 1;
    }

    protected override void OnFixedUpadte()
    {
        // Until ActiveShip provides a path, the list is empty and the ship stays still.
        if (this.mListRP.Count <= 0)
        {
            return;
        }
        this.mDirection = this.mListRP[this.mIndex] - this.mTrans.position;
        this.mTrans.LookAt(this.mListRP[this.mIndex]);
        this.mRigidbody.MovePosition(this.mTrans.position + this.mDirection.normalized * this.mCurSpeed * Time.deltaTime);
        // A 2-unit arrival radius keeps a fast ship from overshooting and circling a waypoint.
        if (Vector3.Distance(this.mTrans.position, this.mListRP[this.mIndex]) < 2f)
        {
            this.mIndex++;
            if (this.mIndex >= this.mListRP.Count)
            {
                this.OnRecycle();
            }
        }
    }

    protected override void OnRecycle()
    {
        SingletonNoMono<SEHOtherPropsLogic>.Instance.RecycleShip(base.gameObject);
    }
}
