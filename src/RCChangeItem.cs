/*
 * A bare UI element whose show and hide hooks only call Show and Hide.
 */
using UnityEngine;

public class RCChangeItem : UIElement
{

    protected override void OnCreate()
    {
        
    }

    protected override void OnShow()
    {
        Show();
    }
    protected override void OnHide()
    {
        Hide();
    }
}
