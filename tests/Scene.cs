using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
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

    // Runs the calling test again with the engine and the game loaded afresh, so that static
    // constructors run again; true in the first run, which has nothing left to do.
    protected bool RunFresh([CallerMemberName] string test = null)
    {
        if (AssemblyLoadContext.GetLoadContext(GetType().Assembly) != AssemblyLoadContext.Default)
        {
            return false;
        }
        var context = new FreshContext();
        Assembly tests = context.LoadFromAssemblyPath(GetType().Assembly.Location);
        object fresh = tests.CreateInstance(GetType().FullName);
        try
        {
            fresh.GetType().GetMethod(test).Invoke(fresh, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Throw(e.InnerException);
        }
        return true;
    }

    class FreshContext : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(Scene).Assembly.Location), name.Name + ".dll");
            return name.Name == "Game" || name.Name == "UnityEngine" ? LoadFromAssemblyPath(path) : null;
        }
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
