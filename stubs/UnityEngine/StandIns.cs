// Stand-ins for the game engine's physics, sound, animation, GUI, device and resources: no
// simulation and no output. What they are asked is kept, so the host program can read it back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    // No simulation: a mass of 1, the host program delivers the collisions.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The mode is ignored, and every force changes the velocity at once, just as an
            // impulse on a mass of 1 does in Unity.
            velocity = velocity + force;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    public enum WrapMode
    {
        Default,
        Once
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public List<string> played = new List<string>();

        public bool Play(string animation)
        {
            // This always returns true here; Unity returns false when the animation cannot be
            // played.
            played.Add(animation);
            return true;
        }
    }

    public class Texture2D : Object
    {
    }

    public class GUIStyle
    {
    }

    public static class GUI
    {
        // The host's tap this frame, in screen pixels from the top left.
        public static Vector2? tap;

        public static bool Button(Rect position, Texture2D image, GUIStyle style)
        {
            if (tap.HasValue && position.Contains(tap.Value))
            {
                tap = null;
                return true;
            }
            return false;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Reads Resources/<path>.* beside the program; null when there is none.
        public static Object Load(string path)
        {
            string directory = Path.Combine(folder, Path.GetDirectoryName(path));
            string[] files = Directory.Exists(directory) ? Directory.GetFiles(directory, Path.GetFileName(path) + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(files[0]) };
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // The result never reaches max here, because NextDouble stays below 1; Unity's float
            // Range can return max.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
        }
    }

    public enum SystemLanguage
    {
        English,
        Russian,
        Unknown
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int loadedLevel;
    }
}
