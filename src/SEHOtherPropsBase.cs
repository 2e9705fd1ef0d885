/*
 * Base for scene props. Start caches the transform and Rigidbody and then calls OnCreate, so
 * subclasses can use both there. Update and FixedUpdate forward to overridable hooks, and
 * OnRecycle is the hook a subclass uses to give itself back.
 */
using UnityEngine;

public class SEHOtherPropsBase : MonoBehaviour
{
    protected Transform mTrans;

    protected Rigidbody mRigidbody;

    private void Start()
    {
        this.mTrans = base.transform;
        this.mRigidbody = this.mTrans.GetComponent<Rigidbody>();
        this.OnCreate();
    }

    protected virtual void OnCreate()
    {
    }

    private void Update()
    {
        this.OnUpdate();
    }

    protected virtual void OnUpdate()
    {
    }

    private void FixedUpdate()
    {
        this.OnFixedUpadte();
    }

    protected virtual void OnFixedUpadte()
    {
    }

    protected virtual void OnRecycle()
    {
    }
}
