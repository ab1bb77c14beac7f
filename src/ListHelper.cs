/*
 * Returns a random element. An empty list throws, because Range(0, 0) gives 0, which is out of
 * range.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListHelper
{
    public static T GetRandomItem<T>(List<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
