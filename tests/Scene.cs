using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene with sound on.
public abstract class Scene
{
    protected Scene()
    {
        PlayerLoop.Clear();
        GUI.tap = null;
        UserSettings.SoundEnabled = true;
    }

    protected static NGameMenu Menu()
    {
        NGameMenu menu = new GameObject("Menu").AddComponent<NGameMenu>();
        PlayerLoop.RunFrame(0.02f);
        return menu;
    }

    protected static GameObject Ball(string tag = "Strela")
    {
        var ball = new GameObject("Ball");
        ball.tag = tag;
        ball.AddComponent<Rigidbody>().useGravity = false;
        ball.AddComponent<Collider>();
        return ball;
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
    }
}
