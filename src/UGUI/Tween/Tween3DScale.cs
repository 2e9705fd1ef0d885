using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Scales a 3D object from "from" to "to".
    /// </summary>
    public class Tween3DScale : UITweenerBase
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;

        protected override void OnUpdate(float factor)
        {
            transform.localScale = Vector3.Lerp(from, to, factor);
        }
    }
}
