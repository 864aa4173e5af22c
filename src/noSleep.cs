using UnityEngine;

public class NoSleep : MonoBehaviour
{
    void Awake()
    {
        // Keeps the device screen from dimming during play, for the whole app lifetime.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
