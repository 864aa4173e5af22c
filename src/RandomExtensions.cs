/*
 * Random.Range with int bounds excludes the upper bound, so every index can be picked. An empty
 * collection throws.
 */
using System.Linq;
using UnityEngine;

public static class RandomExtensions
{
    public static T Rnd<T>(this T[] items)
    {
        return items[Random.Range(0, items.Length)];
    }

    public static T Rnd<T>(this System.Collections.Generic.IEnumerable<T> items)
    {
        return items.ToList()[Random.Range(0, items.Count())];
    }
}
