using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An element over the node's Text.
/// </summary>
[RequireComponent(typeof(Text))]
public class UIText : UIElement
{
    private Text _text = null;

    protected override void OnCreate()
    {
        base.OnCreate();
        // RequireComponent guarantees the Text exists. SetText before OnCreate fails because _text
        // is still null.
        _text = gameObject.GetComponent<Text>();
    }

    public virtual void SetText(string content)
    {
        _text.text = content;
    }

    public virtual string GetText()
    {
        return _text.text;
    }
}
