using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Resizes the node's rect (RectTransform.sizeDelta) from "from" to "to".
    /// </summary>
    public class UITweenWidthHeight : UITweenerBase
    {
        public Vector2 from;
        public Vector2 to;

        protected override void OnUpdate(float factor)
        {
            GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(from, to, factor);
        }
    }
}
