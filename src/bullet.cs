/*
 * Destroys its game object once it has lived longer than liveTime seconds.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    //time of life
    public float liveTime;
    float timer;

    protected virtual void Update()
    {
        timer += Time.deltaTime;
        if (timer > liveTime)
        {
            Destroy(gameObject);
        }
    }
}
