/*
 * String constants naming the Stand, Run and Die animation states.
 */
using UnityEngine;

public static class ItemAnimationCfg
{
    public const string Stand = "Stand";
    public const string Run = "Run";
    public const string Die = "Die";
}
