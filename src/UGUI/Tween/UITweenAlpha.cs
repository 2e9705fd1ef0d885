using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// Fades the node from alpha "from" to "to", like a CanvasGroup: the alpha of every Graphic
    /// (Image, Text ...) on the node and under it.
    /// </summary>
    public class UITweenAlpha : UITweenerBase
    {
        public float from = 1f;
        public float to = 1f;

        protected override void OnUpdate(float factor)
        {
            float alpha = Mathf.Lerp(from, to, factor);
            Graphic[] graphics = GetComponentsInChildren<Graphic>(true);
            for (int i = 0; i < graphics.Length; i++)
            {
                Color color = graphics[i].color;
                color.a = alpha;
                graphics[i].color = color;
            }
        }
    }
}
