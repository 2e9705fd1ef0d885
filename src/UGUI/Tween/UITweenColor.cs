using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// Tints the node's Graphic (Image, Text ...) from "from" to "to".
    /// </summary>
    public class UITweenColor : UITweenerBase
    {
        public Color from = Color.white;
        public Color to = Color.white;

        protected override void OnUpdate(float factor)
        {
            GetComponent<Graphic>().color = Color.Lerp(from, to, factor);
        }
    }
}
