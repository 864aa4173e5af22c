/*
 * Plays clips by name through this object's AudioSource, using a static instance that Awake sets.
 * Every clip whose name matches is played, and a name with no matching clip plays nothing.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    public AudioClip[] Clips;

    // The same setting as UserSettings.SoundEnabled.
    public static bool Enabled
    {
        get { return UserSettings.SoundEnabled; }
    }

    void Awake()
    {
        Instance = this;
    }

    public void Play(string name)
    {
        foreach (AudioClip clip in Clips)
        {
            if (clip.name == name)
            {
                audio.PlayOneShot(clip);
            }
        }
    }
}
