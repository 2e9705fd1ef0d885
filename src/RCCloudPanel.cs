/*
 * An empty panel type that adds nothing to UIBoxBase.
 */
using UnityEngine;
using UGUI;


public class RCCloudPanel : UIBoxBase
{
}
