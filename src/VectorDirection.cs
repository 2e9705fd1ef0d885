/*
 * Static tables of integer offset vectors used as direction sets, indexed by position. All tables
 * but V_10D_Run lie in the XZ plane with Y zero, and none are normalized, so entries in the same
 * table differ in length. Tables are read by index, so the order of entries is part of their
 * meaning: most run around the origin from +X toward +Z, then -X, then -Z, and back toward +X.
 */
using UnityEngine;

/// <summary>
/// V_12D, V_16D, V_20D, V_24D and V_64D each list every integer point whose |x|+|z| equals a radius
/// r of 3, 4, 5, 6 and 16. Each starts at (r,0,0) and lowers x by one per step, so it holds 4r
/// entries with the axis points at indices 0, r, 2r and 3r. The points lie on a diamond, not a
/// circle: in V_12D, (3,0,0) has length 3 but (2,0,1) about 2.24, and the angle gaps are uneven, so
/// callers needing equal lengths must normalize. V_64D_Run holds the same 64 entries in the same
/// order as V_64D.
/// </summary>
public static class VectorDirection
{
    /// <summary>
    /// Unit axis directions in the order +X, -X, -Z, +Z, so opposites sit in adjacent pairs
    /// (indices 0 and 1, 2 and 3) rather than around a circle.
    /// </summary>
    public static Vector3[] V_4D = {
            new Vector3(1,0,0),
            new Vector3(-1,0,0),
            new Vector3(0,0,-1),
            new Vector3(0,0,1)
        };


    /// <summary>
    /// Eight directions in 45-degree steps from +X toward +Z, so index i and index i+4 are
    /// opposite; the diagonals such as (1,0,1) have length about 1.41, not 1.
    /// </summary>
    public static Vector3[] V_8D = {
            new Vector3(1,0,0),
            new Vector3(1,0,1),
            new Vector3(0,0,1),
            new Vector3(-1,0,1),
            new Vector3(-1,0,0),
            new Vector3(-1,0,-1),
            new Vector3(0,0,-1),
            new Vector3(1,0,-1)
        };

    //12
    public static Vector3[] V_12D = {
            new Vector3(3,0,0),
            new Vector3(2,0,1),
            new Vector3(1,0,2),
            new Vector3(0,0,3),
            new Vector3(-1,0,2),
            new Vector3(-2,0,1),
            new Vector3(-3,0,0),
            new Vector3(-2,0,-1),
            new Vector3(-1,0,-2),
            new Vector3(0,0,-3),
            new Vector3(1,0,-2),
            new Vector3(2,0,-1)
        };

    //16
    public static Vector3[] V_16D = {
            new Vector3(4,0,0),
            new Vector3(3,0,1),
            new Vector3(2,0,2),
            new Vector3(1,0,3),
            new Vector3(0,0,4),
            new Vector3(-1,0,3),
            new Vector3(-2,0,2),
            new Vector3(-3,0,1),
            new Vector3(-4,0,0),
            new Vector3(-3,0,-1),
            new Vector3(-2,0,-2),
            new Vector3(-1,0,-3),
            new Vector3(0,0,-4),
            new Vector3(1,0,-3),
            new Vector3(2,0,-2),
            new Vector3(3,0,-1)
        };

    //20
    public static Vector3[] V_20D = {
            new Vector3(5,0,0),
            new Vector3(4,0,1),
            new Vector3(3,0,2),
            new Vector3(2,0,3),
            new Vector3(1,0,4),
            new Vector3(0,0,5),
            new Vector3(-1,0,4),
            new Vector3(-2,0,3),
            new Vector3(-3,0,2),
            new Vector3(-4,0,1),
            new Vector3(-5,0,0),
            new Vector3(-4,0,-1),
            new Vector3(-3,0,-2),
            new Vector3(-2,0,-3),
            new Vector3(-1,0,-4),
            new Vector3(0,0,-5),
            new Vector3(1,0,-4),
            new Vector3(2,0,-3),
            new Vector3(3,0,-2),
            new Vector3(4,0,-1)
        };
    //24
    public static Vector3[] V_24D = {
            new Vector3(6,0,0),
            new Vector3(5,0,1),
            new Vector3(4,0,2),
            new Vector3(3,0,3),
            new Vector3(2,0,4),
            new Vector3(1,0,5),
            new Vector3(0,0,6),
            new Vector3(-1,0,5),
            new Vector3(-2,0,4),
            new Vector3(-3,0,3),
            new Vector3(-4,0,2),
            new Vector3(-5,0,1),
            new Vector3(-6,0,0),
            new Vector3(-5,0,-1),
            new Vector3(-4,0,-2),
            new Vector3(-3,0,-3),
            new Vector3(-2,0,-4),
            new Vector3(-1,0,-5),
            new Vector3(0,0,-6),
            new Vector3(1,0,-5),
            new Vector3(2,0,-4),
            new Vector3(3,0,-3),
            new Vector3(4,0,-2),
            new Vector3(5,0,-1)
        };


    /// <summary>
    /// 远距离的64方向矢量
    /// </summary>
    public static Vector3[] V_64D = {
            new Vector3(16,0,0),
            new Vector3(15,0,1),
            new Vector3(14,0,2),
            new Vector3(13,0,3),
            new Vector3(12,0,4),
            new Vector3(11,0,5),
            new Vector3(10,0,6),
            new Vector3(9,0,7),
            new Vector3(8,0,8),
            new Vector3(7,0,9),
            new Vector3(6,0,10),
            new Vector3(5,0,11),
            new Vector3(4,0,12),
            new Vector3(3,0,13),
            new Vector3(2,0,14),
            new Vector3(1,0,15),
            new Vector3(0,0,16),
            new Vector3(-1,0,15),
            new Vector3(-2,0,14),
            new Vector3(-3,0,13),
            new Vector3(-4,0,12),
            new Vector3(-5,0,11),
            new Vector3(-6,0,10),
            new Vector3(-7,0,9),
            new Vector3(-8,0,8),
            new Vector3(-9,0,7),
            new Vector3(-10,0,6),
            new Vector3(-11,0,5),
            new Vector3(-12,0,4),
            new Vector3(-13,0,3),
            new Vector3(-14,0,2),
            new Vector3(-15,0,1),
            new Vector3(-16,0,0),
            new Vector3(-15,0,-1),
            new Vector3(-14,0,-2),
            new Vector3(-13,0,-3),
            new Vector3(-12,0,-4),
            new Vector3(-11,0,-5),
            new Vector3(-10,0,-6),
            new Vector3(-9,0,-7),
            new Vector3(-8,0,-8),
            new Vector3(-7,0,-9),
            new Vector3(-6,0,-10),
            new Vector3(-5,0,-11),
            new Vector3(-4,0,-12),
            new Vector3(-3,0,-13),
            new Vector3(-2,0,-14),
            new Vector3(-1,0,-15),
            new Vector3(0,0,-16),
            new Vector3(1,0,-15),
            new Vector3(2,0,-14),
            new Vector3(3,0,-13),
            new Vector3(4,0,-12),
            new Vector3(5,0,-11),
            new Vector3(6,0,-10),
            new Vector3(7,0,-9),
            new Vector3(8,0,-8),
            new Vector3(9,0,-7),
            new Vector3(10,0,-6),
            new Vector3(11,0,-5),
            new Vector3(12,0,-4),
            new Vector3(13,0,-3),
            new Vector3(14,0,-2),
            new Vector3(15,0,-1)
        };

    /// <summary>
    /// 远距离的64方向矢量
    /// </summary>
    public static Vector3[] V_64D_Run = {
            new Vector3(16,0,0),
            new Vector3(15,0,1),
            new Vector3(14,0,2),
            new Vector3(13,0,3),
            new Vector3(12,0,4),
            new Vector3(11,0,5),
            new Vector3(10,0,6),
            new Vector3(9,0,7),
            new Vector3(8,0,8),
            new Vector3(7,0,9),
            new Vector3(6,0,10),
            new Vector3(5,0,11),
            new Vector3(4,0,12),
            new Vector3(3,0,13),
            new Vector3(2,0,14),
            new Vector3(1,0,15),
            new Vector3(0,0,16),
            new Vector3(-1,0,15),
            new Vector3(-2,0,14),
            new Vector3(-3,0,13),
            new Vector3(-4,0,12),
            new Vector3(-5,0,11),
            new Vector3(-6,0,10),
            new Vector3(-7,0,9),
            new Vector3(-8,0,8),
            new Vector3(-9,0,7),
            new Vector3(-10,0,6),
            new Vector3(-11,0,5),
            new Vector3(-12,0,4),
            new Vector3(-13,0,3),
            new Vector3(-14,0,2),
            new Vector3(-15,0,1),
            new Vector3(-16,0,0),
            new Vector3(-15,0,-1),
            new Vector3(-14,0,-2),
            new Vector3(-13,0,-3),
            new Vector3(-12,0,-4),
            new Vector3(-11,0,-5),
            new Vector3(-10,0,-6),
            new Vector3(-9,0,-7),
            new Vector3(-8,0,-8),
            new Vector3(-7,0,-9),
            new Vector3(-6,0,-10),
            new Vector3(-5,0,-11),
            new Vector3(-4,0,-12),
            new Vector3(-3,0,-13),
            new Vector3(-2,0,-14),
            new Vector3(-1,0,-15),
            new Vector3(0,0,-16),
            new Vector3(1,0,-15),
            new Vector3(2,0,-14),
            new Vector3(3,0,-13),
            new Vector3(4,0,-12),
            new Vector3(5,0,-11),
            new Vector3(6,0,-10),
            new Vector3(7,0,-9),
            new Vector3(8,0,-8),
            new Vector3(9,0,-7),
            new Vector3(10,0,-6),
            new Vector3(11,0,-5),
            new Vector3(12,0,-4),
            new Vector3(13,0,-3),
            new Vector3(14,0,-2),
            new Vector3(15,0,-1)
        };

    /// <summary>
    /// Ten identical entries of (0,1,0), so every index from 0 to 9 gives the same upward unit
    /// vector; unlike the other tables, it does not lie in the XZ plane.
    /// </summary>
    public static Vector3[] V_10D_Run = {
            new Vector3(0,1,0),
            new Vector3(0,1,0),
            new Vector3(0,1,0),
            new Vector3(0,1,0),
            new Vector3(0,1,0),
            new Vector3(0,1,0),
            new Vector3(0,1,0),
            new Vector3(0,1,0),
            new Vector3(0,1,0),
            new Vector3(0,1,0)
        };
}
