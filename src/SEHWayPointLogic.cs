/*
 * Routes a list of road points by type code. Codes 0 and 1 go to the player's SetRoadPoint, code 2
 * goes to SEHOtherPropsLogic.ActiveShip, and any other code is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEHWayPointLogic : SingletonNoMono<SEHWayPointLogic>
{
    private int[] mRPPlayer = new int[2] { 0, 1 };
    private int[] mRPOtherProps = new int[1] { 2 };

    private List<int> mListRPPlayer = new List<int>();
    private List<int> mListRPOP = new List<int>();

    public void SwtichFunction(List<PointClass> _lstPointClass, int baseData)
    {
        // The lookup lists are filled only while empty, so repeated calls add no duplicates.
        if (mListRPPlayer.Count <= 0)
        {
            mListRPPlayer.AddRange(mRPPlayer);
        }
        if (mListRPOP.Count <= 0)
        {
            mListRPOP.AddRange(mRPOtherProps);
        }

        if (mListRPPlayer.Contains(baseData))
        {
            SEHCharacterManager.Instance.pPlayer.SetRoadPoint(_lstPointClass, baseData);
        }
        else if(mListRPOP.Contains(baseData))
        {
            SingletonNoMono<SEHOtherPropsLogic>.Instance.ActiveShip(_lstPointClass);
        }
    }
}
