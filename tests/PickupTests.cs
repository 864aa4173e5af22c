/*
 * Checks the pickup helpers: a collector that counts tagged objects, destroys each one it touches
 * with an explosion and wins once all are gone. It also covers a destroyer on a timer, random
 * picks from arrays and lists, and a factory indexed by number.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PickupTests : Scene
{
    static GameObject Coin(Vector3 position)
    {
        var coin = new GameObject("Coin");
        coin.tag = "Coin";
        coin.transform.localPosition = position;
        return coin;
    }

    [Fact]
    public void CollectingAllTaggedObjectsWins()
    {
        NGameMenu menu = Menu();
        GameObject explosion = GameObject.Prefab("Explosion");
        explosion.tag = "Explosion";
        GameObject first = Coin(new Vector3(1, 2, 3)), second = Coin(Vector3.zero);
        var collector = new GameObject("Player").AddComponent<Collectioner>();
        collector.ObjectTag = "Coin";
        collector.Explosion = explosion;
        collector.ShowInfo = true;
        // ShowInfo writes its progress to the console, so the output is captured here to look for
        // "1 of 2", and the console is restored at the end.
        TextWriter console = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        // The first frame counts the two coins present.
        PlayerLoop.RunFrame(0.02f);
        Assert.Equal(2, collector.TotalCount);

        var other = new GameObject("Rock");
        // A collision with an untagged object leaves it alone; one with a coin destroys the coin
        // and spawns the explosion where it was.
        collector.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
        collector.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = first });
        PlayerLoop.RunFrame(0.02f);
        Assert.True(other);
        Assert.False(first);
        Assert.Equal(1, collector.CurrentCount);
        Near(new Vector3(1, 2, 3), Assert.Single(GameObject.FindGameObjectsWithTag("Explosion")).transform.position);
        Assert.Equal(NGameMenu.NGameMenuState.Playing, menu.State);
        Assert.Contains("1 of 2", log.ToString());

        // Collecting the last coin wins the game.
        collector.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = second });
        PlayerLoop.RunFrame(0.02f);
        Assert.Equal(NGameMenu.NGameMenuState.Win, menu.State);
        System.Console.SetOut(console);
    }

    [Fact]
    public void LifetimeDestroyerDestroysItsObjectAfterLifeTime()
    {
        var spark = new GameObject("Spark");
        spark.AddComponent<LifetimeDestroyer>().LifeTime = 1;
        PlayerLoop.RunFrame(0.6f);
        PlayerLoop.RunFrame(0.6f);
        // The spark is still there after 1.2 s, already past LifeTime 1, and is gone only after
        // the third frame at 1.8 s.
        Assert.True(spark);
        PlayerLoop.RunFrame(0.6f);
        Assert.False(spark);
    }

    [Fact]
    public void RndAlwaysGivesAnItemOfTheArrayOrSequence()
    {
        int[] items = { 4, 5, 6 };
        var seen = new HashSet<int>();
        for (int draw = 0; draw < 300; draw++)
        {
            seen.Add(items.Rnd());
            seen.Add(new List<int>(items).Rnd());
        }
        // Over 300 draws from each, every item turns up and nothing else does.
        Assert.Equal(new HashSet<int>(items), seen);
    }

    [Fact]
    public void RandomFactoryGivesNullOutsideItsObjects()
    {
        var factory = new RandomFactory { Objects = new[] { new GameObject("A"), new GameObject("B") } };
        Assert.Same(factory.Objects[1], factory.Get(1));
        // Indexes past either end give null rather than throwing, and an empty array gives null
        // from GetRandom.
        Assert.Null(factory.Get(2));
        Assert.Null(factory.Get(-1));
        Assert.Contains(factory.GetRandom(), factory.Objects);
        factory.Objects = new GameObject[0];
        Assert.Null(factory.GetRandom());
    }
}
