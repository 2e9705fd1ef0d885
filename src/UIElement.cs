using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every UI node the code drives: a screen (UIBoxBase), a control (UIImage, UIButton,
/// UIText ...) or an item that a screen clones from a template.
/// Create runs OnCreate once. Show and Hide switch the node on or off and run OnShow or OnHide;
/// they do nothing when the element is already in that state, so Hide then Show runs the show
/// logic again.
/// </summary>
public class UIElement : MonoBehaviour
{
    private bool mIsCreate;
    private bool mIsShow;
    // Elements cloned at run time by AddElement, removed by RemoveDynamicElements.
    private List<UIElement> mDynamicElements = new List<UIElement>();

    public bool pIsShow
    {
        get { return mIsShow; }
    }

    public void Create()
    {
        if (mIsCreate)
        {
            return;
        }
        mIsCreate = true;
        OnCreate();
    }

    public void Show()
    {
        if (mIsShow && gameObject.activeSelf)
        {
            return;
        }
        mIsShow = true;
        gameObject.SetActive(true);
        OnShow();
    }

    public void Hide()
    {
        if (!mIsShow && !gameObject.activeSelf)
        {
            return;
        }
        mIsShow = false;
        gameObject.SetActive(false);
        OnHide();
    }

    protected virtual void OnCreate()
    {
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnHide()
    {
    }

    protected virtual void OnButtonClick(GameObject go)
    {
    }

    protected virtual void OnButtonUp(GameObject go)
    {
    }

    /// <summary>
    /// The element on the child at path ("" is this node). T is added when the node has none, and
    /// the element is created before it is returned.
    /// </summary>
    public T GetElement<T>(string path) where T : UIElement
    {
        Transform trans = transform.Find(path);
        T element = trans.GetComponent<T>();
        if (element == null)
        {
            element = trans.gameObject.AddComponent<T>();
        }
        element.Create();
        return element;
    }

    /// <summary>
    /// Clones origin beside it (same parent, same local placement) under the given name and returns
    /// the created element on the copy. The copy keeps the template's active state, so a copy of a
    /// hidden template stays hidden until shown. A copy made here before under that name, beside
    /// origin and not removed since, is returned again: pages that build their lists on every show
    /// keep one copy a name.
    /// </summary>
    public T AddElement<T>(GameObject origin, string name) where T : UIElement
    {
        for (int i = 0; i < mDynamicElements.Count; i++)
        {
            T made = mDynamicElements[i] as T;
            if (made != null && made.name == name && made.transform.parent == origin.transform.parent)
            {
                return made;
            }
        }
        GameObject obj = Instantiate(origin, origin.transform.parent);
        obj.name = name;

        T element = obj.GetComponent<T>();
        if (element == null)
        {
            element = obj.AddComponent<T>();
        }
        element.Create();
        mDynamicElements.Add(element);
        return element;
    }

    /// <summary>
    /// Forgets every element that AddElement made. isDestroy destroys their objects, otherwise
    /// they are only hidden. A non-zero immediate takes the destroyed objects out at once instead
    /// of at the end of the frame, so copies made right after under the same names are the only
    /// ones found by name.
    /// </summary>
    public void RemoveDynamicElements(bool isDestroy = false, int immediate = 0)
    {
        for (int i = 0; i < mDynamicElements.Count; i++)
        {
            UIElement element = mDynamicElements[i];
            if (element == null)
            {
                continue;
            }
            if (!isDestroy)
            {
                element.Hide();
            }
            else if (immediate != 0)
            {
                DestroyImmediate(element.gameObject);
            }
            else
            {
                Destroy(element.gameObject);
            }
        }
        mDynamicElements.Clear();
    }
}
