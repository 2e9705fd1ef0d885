using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Moves a 3D object's local position from "from" to "to".
    /// </summary>
    public class Tween3DPosition : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            transform.localPosition = Vector3.Lerp(from, to, factor);
        }
    }
}
