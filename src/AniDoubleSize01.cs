/*
 * Builds the camera view only when the section's random-prop flag is set; otherwise it deactivates
 * itself.
 */
using UnityEngine;

public class AniDoubleSize01 : AniDoubleSize
{

    public override void StartAni()
    {

        if (SceneSectionManager.Instance.RandomPropFlag)
        {
            // Must be set before base.StartAni, which looks up this path.
            GOName = "Singleton of PoolsManager/PropPoolPool/DoubleSidedCamera01(Clone)001";
            
            base.StartAni();
        }
        else
        {
            this.transform.gameObject.SetActive(false);
        }

    }
}
