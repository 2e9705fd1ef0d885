using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Turns the node from the Euler angles "from" to "to" (degrees, local).
    /// </summary>
    public class UITweenRotation : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
        }
    }
}
