using UnityEngine;

/// <summary>
/// A screen: a page under the UI canvas with its own Canvas on the root.
/// </summary>
public class UIBoxBase : UIElement
{
    public Canvas pCanvas
    {
        get { return GetComponent<Canvas>(); }
    }

    // The page's place in the draw order: the sorting order of its Canvas.
    public int pSortingOrder
    {
        get { return pCanvas.sortingOrder; }
        set { pCanvas.sortingOrder = value; }
    }

    /// <summary>
    /// Hands the page the data it is opened with and the page it is opened from.
    /// </summary>
    public virtual void SetStateData(object data, UIBoxBase prePanel = null)
    {
    }
}
