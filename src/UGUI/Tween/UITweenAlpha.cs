using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// Fades the alpha of the node's Graphic (Image, Text ...) from "from" to "to".
    /// </summary>
    public class UITweenAlpha : UITweenerBase
    {
        public float from = 1f;
        public float to = 1f;

        protected override void OnUpdate(float factor)
        {
            Graphic graphic = GetComponent<Graphic>();
            Color color = graphic.color;
            color.a = Mathf.Lerp(from, to, factor);
            graphic.color = color;
        }
    }
}
