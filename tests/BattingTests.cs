/*
 * Drives the batting scripts frame by frame through PlayerLoop and checks what they leave in the
 * scene: the pitching machine's shots, a ball's lifetime, the swing button, the hit zone that bats
 * a ball back, and the score and miss zones that end the game. Most tests first create a menu with
 * Menu(), because swinging, scoring and missing are checked against NGameMenu's state. Triggers
 * reach the zones through SendMessage, carrying a ball made by Ball(). Sound is checked through
 * the clips each AudioSource records as played, with UserSettings.SoundEnabled switched off to
 * test silence.
 */
using UnityEngine;
using Xunit;

public class BattingTests : Scene
{
    /// <summary>
    /// Computed once, when the class is first used, from the Screen size current at that moment;
    /// later changes to Screen.width or height do not move it.
    /// </summary>
    static readonly Vector2 SwingButton = new Vector2(Screen.width / 1.5f + 40, Screen.height / 1.6f + 40);

    [Fact]
    public void PitchingMachineFiresAtStartThenEveryThreeSecondsAlongMinusRight()
    {
        // The prefab carries the Strela tag so that its shots can be counted with
        // FindGameObjectsWithTag.
        GameObject prefab = GameObject.Prefab("Ball");
        prefab.tag = "Strela";
        prefab.AddComponent<Rigidbody>();
        var machineObject = new GameObject("Machine");
        // Turned 90° about y, the machine's forward is world +x and its right is world -z, so a
        // shot along minus right at fireForce 10 moves at (0, 0, 10).
        machineObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        var machine = machineObject.AddComponent<ballvistrel>();
        machine.bulletPrefab = prefab;
        machine.fireForce = 10;

        // The first half-second frame fires at once, with no shotPoint set yet.
        PlayerLoop.RunFrame(0.5f);
        GameObject ball = Assert.Single(GameObject.FindGameObjectsWithTag("Strela"));
        Near(new Vector3(1, -1, -1), ball.transform.position);
        Near(new Vector3(0, 0, 10), ball.rigidbody.velocity);
        Near(machineObject.transform.forward, ball.transform.forward);

        machine.shotPoint = new GameObject("Shot point").transform;
        machine.shotPoint.localPosition = new Vector3(0, 5, 0);
        // Four more half-second frames bring the frame time to 2.5 s, still with one ball; the
        // fifth reaches 3 s and fires the second ball, which spawns at the shot point set just
        // before.
        for (int frame = 0; frame < 4; frame++)
        {
            PlayerLoop.RunFrame(0.5f);
        }
        Assert.Single(GameObject.FindGameObjectsWithTag("Strela"));
        PlayerLoop.RunFrame(0.5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Strela").Length);
        Near(new Vector3(0, 5, 0), GameObject.FindGameObjectsWithTag("Strela")[1].transform.position);
    }

    [Fact]
    public void BallIsGoneAfterItsLiveTime()
    {
        GameObject ball = Ball();
        // A ball's truth test turns false once it is destroyed: with liveTime 1 it survives 0.6 s
        // and is gone by 1.2 s.
        ball.AddComponent<bullet>().liveTime = 1;
        PlayerLoop.RunFrame(0.6f);
        Assert.True(ball);
        PlayerLoop.RunFrame(0.6f);
        Assert.False(ball);
    }

    static ballhit Batter()
    {
        // The swing needs an Animation and an AudioSource on the batter; the clip names let the
        // test check what was played.
        var batter = new GameObject("Batter");
        batter.AddComponent<Animation>();
        batter.AddComponent<AudioSource>();
        var bat = batter.AddComponent<ballhit>();
        bat.baseballer = batter;
        bat.animhit = new AnimationClip { name = "swing" };
        bat.audioVzmah = new AudioClip { name = "whoosh" };
        return bat;
    }

    [Fact]
    public void TapOnSwingButtonPlaysSwingOnceAndOpensShortHitWindow()
    {
        // Menu() puts the game in the playing state, which the swing button needs, as the next
        // test shows.
        Menu();
        ballhit bat = Batter();
        GUI.tap = SwingButton;
        // After two 0.05 s frames the swing has begun: hit is set, and the whoosh and the swing
        // animation have each played exactly once, with the animation set to play a single time.
        PlayerLoop.RunFrame(0.05f);
        PlayerLoop.RunFrame(0.05f);
        Assert.True(bat.hit);
        Assert.Equal(new[] { bat.audioVzmah }, bat.audio.played);
        Assert.Equal(new[] { "swing" }, bat.animation.played);
        Assert.Equal(WrapMode.Once, bat.animation.wrapMode);
        // Five more frames, 0.35 s in all, are enough for hit to drop back, so the window in which
        // a ball can be batted is short.
        for (int frame = 0; frame < 5; frame++)
        {
            PlayerLoop.RunFrame(0.05f);
        }
        Assert.False(bat.hit);
    }

    [Fact]
    public void SwingButtonIsOnlyThereWhilePlaying()
    {
        // OnLost takes the menu out of the playing state, so the same tap neither swings nor plays
        // a sound.
        Menu().OnLost();
        ballhit bat = Batter();
        GUI.tap = SwingButton;
        PlayerLoop.RunFrame(0.05f);
        PlayerLoop.RunFrame(0.05f);
        Assert.False(bat.hit);
        Assert.Empty(bat.audio.played);
    }

    static zonalogic HitZone(bool window)
    {
        Menu();
        var zoneObject = new GameObject("Hit zone");
        zoneObject.AddComponent<AudioSource>();
        var zone = zoneObject.AddComponent<zonalogic>();
        // This batter has no animation or audio; only its hit flag matters to these tests.
        zone.mayRehit = new GameObject("Batter").AddComponent<ballhit>();
        zone.audiohit = new AudioClip();
        PlayerLoop.RunFrame(0.02f);
        // Set after the frame so that nothing that frame does can overwrite the window the test
        // wants.
        zone.mayRehit.hit = window;
        return zone;
    }

    [Fact]
    public void BallInHitWindowIsTurnedAndHitBack()
    {
        zonalogic zone = HitZone(true);
        GameObject ball = Ball();
        // Entering during the window switches gravity on and gives the ball a speed between 50 and
        // 90.
        zone.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        Assert.True(ball.rigidbody.useGravity);
        float force = ball.rigidbody.velocity.magnitude;
        Assert.InRange(force, 50, 90);
        // Staying in the zone keeps that speed to three decimal places and points the velocity
        // along the ball's own right axis, which lies within 5° of world +x.
        zone.gameObject.SendMessage("OnTriggerStay", ball.GetComponent<Collider>());
        Assert.Equal(force, ball.rigidbody.velocity.magnitude, 3);
        Near(ball.transform.right * force, ball.rigidbody.velocity);
        Assert.InRange(ball.transform.right.x, System.Math.Cos(5 * System.Math.PI / 180) - 1e-4, 1 + 1e-4);
        Assert.Equal(new[] { zone.audiohit }, zone.audio.played);
    }

    [Fact]
    public void HitZoneLeavesAloneBallsOutsideWindowAndUntaggedObjects_AndIsSilentWithSoundOff()
    {
        zonalogic zone = HitZone(false);
        GameObject ball = Ball();
        // Outside the window, neither entering nor staying changes the ball.
        zone.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        zone.gameObject.SendMessage("OnTriggerStay", ball.GetComponent<Collider>());
        Assert.False(ball.rigidbody.useGravity);

        zone.mayRehit.hit = true;
        // An untagged object is ignored even while the window is open.
        GameObject other = Ball("Untagged");
        zone.gameObject.SendMessage("OnTriggerStay", other.GetComponent<Collider>());
        Assert.False(other.rigidbody.useGravity);
        Near(Vector3.zero, other.rigidbody.velocity);

        // With sound off the tagged ball is still hit, but no clip is played, and nothing earlier
        // in this test played one either.
        UserSettings.SoundEnabled = false;
        zone.gameObject.SendMessage("OnTriggerStay", ball.GetComponent<Collider>());
        Assert.True(ball.rigidbody.useGravity);
        Assert.Empty(zone.audio.played);
    }

    static ScoreCol ScoreZone()
    {
        var menu = Menu();
        menu.gameObject.AddComponent<AudioSource>();
        // The win test identifies the clip that was played by its name.
        menu.gameObject.AddComponent<SoundPlayer>().Clips = new[] { new AudioClip { name = "lose" }, new AudioClip { name = "win" } };
        var zone = new GameObject("Score zone");
        var score = zone.AddComponent<ScoreCol>();
        score.scoreLab = zone.AddComponent<UILabel>();
        return score;
    }

    [Fact]
    public void TenBallsInScoreZoneWinWithWinSoundOnce()
    {
        ScoreCol score = ScoreZone();
        // The untagged ball does not count, so the nine tagged balls give a score of 9.
        score.gameObject.SendMessage("OnTriggerEnter", Ball("Untagged").GetComponent<Collider>());
        for (int ball = 0; ball < 9; ball++)
        {
            score.gameObject.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
        }
        PlayerLoop.RunFrame(0.02f);
        Assert.Equal("9", score.scoreLab.text);
        Assert.Equal(NGameMenu.NGameMenuState.Playing, NGameMenu.Instance.State);
        // The tenth tagged ball brings the score to 10 and wins; after two frames the win sound
        // has played just once in all, not once per frame.
        score.gameObject.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
        PlayerLoop.RunFrame(0.02f);
        PlayerLoop.RunFrame(0.02f);
        Assert.Equal("10", score.scoreLab.text);
        Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
        Assert.Equal("win", Assert.Single(SoundPlayer.Instance.audio.played).name);
    }

    [Fact]
    public void ScoreZoneWinIsSilentWithSoundOff()
    {
        UserSettings.SoundEnabled = false;
        ScoreCol score = ScoreZone();
        // Setting score straight to 10 is enough to win within one frame, without any trigger.
        score.score = 10;
        PlayerLoop.RunFrame(0.02f);
        Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
        Assert.Empty(SoundPlayer.Instance.audio.played);
    }

    [Fact]
    public void TenBallsInMissZoneLoseWithMissSoundWhenSoundIsOn()
    {
        Menu();
        var zone = new GameObject("Miss zone");
        zone.AddComponent<AudioSource>();
        var miss = zone.AddComponent<promah>();
        miss.missLabel = zone.AddComponent<UILabel>();
        for (int ball = 0; ball < 9; ball++)
        {
            zone.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
        }
        PlayerLoop.RunFrame(0.02f);
        Assert.Equal("9", miss.missLabel.text);
        Assert.Equal(NGameMenu.NGameMenuState.Playing, NGameMenu.Instance.State);
        // While sound is on, each missed ball plays its own sound, nine in all.
        Assert.Equal(9, miss.audio.played.Count);
        UserSettings.SoundEnabled = false;
        // The tenth miss, with sound off, still loses the game but adds no sound, so the count
        // stays 9.
        zone.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
        PlayerLoop.RunFrame(0.02f);
        Assert.Equal("10", miss.missLabel.text);
        Assert.Equal(NGameMenu.NGameMenuState.Lost, NGameMenu.Instance.State);
        Assert.Equal(9, miss.audio.played.Count);
    }
}
