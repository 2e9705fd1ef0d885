/*
 * One level marker; RCUpRoleInfo toggles LevelImage to show levels already reached.
 */
using UnityEngine;

public class RCUpRoleLevelItem : UIElement {

    public UIImage LevelImage;

    public RCUpRoleLevelItem()
    {
    }

    protected override void OnCreate()
    {
        LevelImage = GetElement<UIImage>("Image");
    }

    void Update()
    {

    }
}
