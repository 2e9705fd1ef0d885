using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Moves the node's local position (its place in the parent's frame) from "from" to "to".
    /// </summary>
    public class UITweenPosition : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            transform.localPosition = Vector3.Lerp(from, to, factor);
        }

        /// <summary>
        /// The node's current position becomes the end of the tween.
        /// </summary>
        public void SetEndToCurrentValue()
        {
            to = transform.localPosition;
        }
    }
}
