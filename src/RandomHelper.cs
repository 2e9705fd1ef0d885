/*
 * Thin wrappers over UnityEngine.Random.Range, plus a picker for unset bits. The int overloads
 * exclude max, so GetRandom(3) returns 0, 1 or 2. The float overload can return both min and max.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 随机数: 整数不含上限 (同 Random.Range), 可直接当下标用
/// </summary>
public static class RandomHelper
{
    public static int GetRandom(int max)
    {
        return Random.Range(0, max);
    }

    public static int GetRandom(int min, int max)
    {
        return Random.Range(min, max);
    }

    public static float GetRandom(float min, float max)
    {
        return Random.Range(min, max);
    }

    /// <summary>
    /// 从 0..max-1 中随机取一个 group 里还没有的位, 都有了就在全部里取
    /// </summary>
    public static int GetRandomBinary(int group, int max)
    {
        List<int> list = new List<int>();
        // Collects every bit index below max that is clear in group. Example: group 0b101 with max
        // 3 leaves {1}, so 1 is returned.
        for (int i = 0; i < max; i++)
        {
            if ((group & (1 << i)) == 0)
            {
                list.Add(i);
            }
        }
        // When all bits are set, for example group 0b111 with max 3, the list is empty and any
        // index 0..2 may come back.
        if (list.Count == 0)
        {
            return Random.Range(0, max);
        }
        return list[Random.Range(0, list.Count)];
    }
}
