/*
 * Declares two audio categories, BgMusic and Sound, with implicit values 0 and 1.
 */
using UnityEngine;


public enum AudioType
{
    BgMusic,
    Sound,
}
