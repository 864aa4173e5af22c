using UnityEngine;

/// <summary>
/// Returns a prefab by index, with null for an index out of range. An empty array makes GetRandom
/// return null.
/// </summary>
public class RandomFactory
{
    public GameObject[] Objects;

    public GameObject Get(int i)
    {
        if (i >= 0 && i < Objects.Length)
        {
            return Objects[i];
        }
        return null;
    }

    public GameObject GetRandom()
    {
        return Get(Random.Range(0, Objects.Length));
    }
}
