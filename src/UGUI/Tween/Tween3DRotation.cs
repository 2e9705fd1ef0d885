using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Turns a 3D object from the Euler angles "from" to "to" (degrees, local).
    /// </summary>
    public class Tween3DRotation : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
        }
    }
}
