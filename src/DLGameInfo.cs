/*
 * Keys for in-game info values: HP_S is 1, and the later members count up to 5.
 */
using UnityEngine;

public enum DLGameInfo
{
    HP_S = 1,
    HP_Add,
    Distance,
    PropStar,
    UIScore,
}
