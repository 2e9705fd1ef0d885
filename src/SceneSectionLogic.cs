/*
 * Base for section logic. It holds the SectionLogic and a flag that gates per-frame updates, and
 * forwards road, prop and bullet calls to sLogic. None of the forwarding methods check sLogic for
 * null, so a subclass must create it first.
 */
using UnityEngine;

abstract public class SceneSectionLogic
{
    protected SectionLogic sLogic;
    protected bool SectionStateFlag;

    public virtual void Init(int level = 0, int baseData = 0)
    {

    }

    public virtual void SectionLogicUpdate(Vector3 pos, int state)
    {
        // Frames are dropped while the flag is false, and a subclass keeps it false until setup is
        // done.
        if (!SectionStateFlag)
            return;

        sLogic.SectionUpdate(pos, state);
    }

    public virtual void ClearSectionLogic()
    {
        // The flag drops first so no update reaches sLogic during recycling; the same sLogic is
        // kept, and only its contents are recycled and cleared.
        SectionStateFlag = false;
        if (sLogic != null)
        {
            sLogic.RecycleAll();
            // 切换时Clear数据
            sLogic.ClearSection();
        }
    }

    public virtual void ChangeRPDistance(float minusZ)
    {
        sLogic.ChangeRoadPropData(minusZ);
    }

    public virtual void ClearRoleRoundProps(Vector3 pos, float x)
    {
        sLogic.ClearAroundProps(pos, x);
    }

    public virtual void CreateProps(Vector3 pos, string key)
    {
        sLogic.CreateProps(pos, key);
    }

    public virtual void NextRoad()
    {
        sLogic.RoadLogic_NextRoad();
    }

    public virtual void PropRecycle(GameObject go)
    {
        sLogic.PropRecycle(go);
    }

    public virtual Transform AddProp(string name, string path, Vector3 pos)
    {
        return sLogic.AddProp(name, path, pos);
    }

    public virtual Transform AddBullet(string name, string path, Vector3 pos)
    {
        return sLogic.AddBullet(name, path, pos);
    }
}
