/*
 * Spins about RotateVector at Speed degrees per second. With BoundsCenterMode set it spins around
 * the renderer's bounds centre, otherwise around its own pivot.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour
{
    public bool BoundsCenterMode;
    public float Speed = 1.0F;

    public Vector3 RotateVector = Vector3.up;

    void Start()
    {
    }

    void Update()
    {
        if (BoundsCenterMode)
        {
            transform.RotateAround(renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
        }
        else
        {
            transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
        }
    }
}
