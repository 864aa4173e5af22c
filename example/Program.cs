// The start: does the engine's part for the batting scene. It makes the objects the scene
// holds, runs frames at a fixed step, taps the swing button for some pitches and delivers the
// trigger calls the engine's physics would.
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Seconds per frame: every RunFrame is given this value, and it is also the width of the
    /// window that Reaches tests.
    /// </summary>
    const float Step = 0.02f;

    /// <summary>
    /// True for the frame whose age falls in [time, time + Step). Ages are float sums of Step and
    /// seldom land exactly on a mark, so the test uses a window one step wide instead of equality;
    /// for time 1 it accepts ages from 1 up to, but not including, 1.02.
    /// </summary>
    static bool Reaches(float age, float time)
    {
        return age >= time && age < time + Step;
    }

    public static void Main()
    {
        var uiRoot = new GameObject("UI Root");
        var menu = new GameObject("Menu");
        var user = new GameObject("User");
        var banner = new GameObject("Banner");
        foreach (GameObject widget in new[] { menu, user, banner })
        {
            widget.transform.parent = uiRoot.transform;
        }
        var bannerSetup = uiRoot.AddComponent<BannerSetup>();
        // All of these fields are filled before the first frame runs, because the stub player loop
        // calls Awake and Start only inside RunFrame.
        bannerSetup.uiRoot = uiRoot.AddComponent<UIRoot>();
        bannerSetup.uiRoot.manualHeight = 720;
        bannerSetup.menuWidget = menu.AddComponent<UIWidget>();
        bannerSetup.userWidget = user.AddComponent<UIWidget>();
        bannerSetup.bannerWidget = banner.AddComponent<UIWidget>();
        menu.AddComponent<NGameMenu>();
        menu.AddComponent<AudioSource>();
        // Play looks clips up by name, so only a request for "win" finds a clip here.
        menu.AddComponent<SoundPlayer>().Clips = new[] { new AudioClip { name = "win" } };
        new GameObject("Camera").AddComponent<NoSleep>();

        // Prefab takes the ball out of the scene list, so the tag search in the loop finds only
        // copies of it and never this template.
        GameObject ball = GameObject.Prefab("Ball");
        ball.tag = "Strela";
        // Gravity starts off. In the loop, a ball whose gravity has been turned on goes to the
        // score zone, and any other ball goes to the miss zone.
        ball.AddComponent<Rigidbody>().useGravity = false;
        ball.AddComponent<Collider>();
        ball.AddComponent<bullet>().liveTime = 2;
        var machine = new GameObject("Pitching machine").AddComponent<ballvistrel>();
        machine.bulletPrefab = ball;
        machine.fireForce = 20;

        var batter = new GameObject("Batter");
        batter.AddComponent<Animation>();
        batter.AddComponent<AudioSource>();
        var bat = batter.AddComponent<ballhit>();
        bat.baseballer = batter;
        bat.animhit = new AnimationClip { name = "hit" };
        bat.audioVzmah = new AudioClip { name = "swing" };
        bat.SweepTexture = new Texture2D();

        var hitZone = new GameObject("Hit zone");
        hitZone.AddComponent<AudioSource>();
        var zone = hitZone.AddComponent<zonalogic>();
        zone.mayRehit = bat;
        zone.audiohit = new AudioClip { name = "hit" };
        var scoreZone = new GameObject("Score zone");
        var score = scoreZone.AddComponent<ScoreCol>();
        score.scoreLab = scoreZone.AddComponent<UILabel>();
        var missZone = new GameObject("Miss zone");
        missZone.AddComponent<AudioSource>();
        var miss = missZone.AddComponent<promah>();
        miss.missLabel = missZone.AddComponent<UILabel>();
        miss.audiopromah = new AudioClip { name = "miss" };

        // The first frame runs Awake and Start on everything made so far. NGameMenu's Awake sets
        // NGameMenu.Instance, which the loop condition reads, so this frame has to run before the
        // loop.
        PlayerLoop.RunFrame(Step);
        Debug.Log("Banner " + (banner.active ? "shown" : "hidden") + ": menu and user bottom anchors "
            + bannerSetup.menuWidget.bottomAnchor.absolute + ", " + bannerSetup.userWidget.bottomAnchor.absolute
            + ", banner top anchor " + bannerSetup.bannerWidget.topAnchor.absolute);
        Debug.Log("Screen sleep timeout: " + Screen.sleepTimeout);

        // Each ball reaches the hit zone a second after it is fired and a zone behind half a second later.
        var flights = new Dictionary<GameObject, float>();
        // The tap point is in screen pixels from the top left; on the 1280 by 720 screen it is
        // (893.3, 490).
        var swingButton = new Vector2(Screen.width / 1.5f + 40, Screen.height / 1.6f + 40);
        string scoreText = null, missText = null;
        // Runs until OnWon or OnLost moves the state off Playing.
        while (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Playing)
        {
            foreach (GameObject flying in GameObject.FindGameObjectsWithTag("Strela"))
            {
                // A ball seen for the first time starts at age 0, and each later frame adds one
                // Step to its entry.
                float age = flights.ContainsKey(flying) ? flights[flying] + Step : 0;
                flights[flying] = age;
                Collider collider = flying.GetComponent<Collider>();
                // Random.Range(0, 3) gives 0, 1 or 2, so the swing is tapped about 0.1 s before
                // the ball reaches the hit zone for roughly two balls in three.
                if (Reaches(age, 0.9f) && Random.Range(0, 3) > 0)
                {
                    // The tap lasts one frame: GUI.Button clears it when it hits, and RunFrame
                    // clears it at the end of the frame.
                    GUI.tap = swingButton;
                }
                if (Reaches(age, 1))
                {
                    hitZone.SendMessage("OnTriggerEnter", collider);
                }
                if (Reaches(age, 1.5f))
                {
                    (flying.rigidbody.useGravity ? scoreZone : missZone).SendMessage("OnTriggerEnter", collider);
                }
            }
            PlayerLoop.RunFrame(Step);
            // Logs only when either label's text has changed since the last log.
            if (score.scoreLab.text != scoreText || miss.missLabel.text != missText)
            {
                scoreText = score.scoreLab.text;
                missText = miss.missLabel.text;
                Debug.Log("Score " + scoreText + ", misses " + missText);
            }
        }
        Debug.Log("Game over: " + NGameMenu.Instance.State);
    }
}
