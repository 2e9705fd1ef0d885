/*
 * Footstep hooks for the player model. Each takes a foot's position in the player's local space,
 * moves it outward by 0.1 on x and fixes z at -0.1. It then places and turns on that side's run
 * effect through UserCtl.
 */
using UnityEngine;

public class SEHAniFrame : MonoBehaviour {

    private Transform mTrans;
    private UserCtl mPlayer;
    public Transform pTransLFoot;
    public Transform pTransRFoot;


    private void Awake()
    {
        mTrans = this.transform;
        // The UserCtl is expected two levels above this transform.
        mPlayer = mTrans.parent.parent.GetComponent<UserCtl>();
    }


    public void ActiveLeftRunEvent()
    {
        Vector3 posLocal = mPlayer.transform.InverseTransformPoint(pTransLFoot.position);
        posLocal.x = (posLocal.x - 0.1f);
        posLocal.z = -0.1f;
        mPlayer.SetRunEftPos(true, posLocal);
        mPlayer.ActiveRunEft(true, true);
    }

    public void ActiveRightRunEvent()
    {
        Vector3 posLocal = mPlayer.transform.InverseTransformPoint(pTransRFoot.position);
        posLocal.x = (posLocal.x + 0.1f);
        posLocal.z = -0.1f;
        mPlayer.SetRunEftPos(false, posLocal);
        mPlayer.ActiveRunEft(false, true);
    }

}
