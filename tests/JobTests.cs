/*
 * xUnit tests that load the example's scenes, run them frame by frame through Program.Wait with a
 * key or tap placed in the first frame, and judge the game by the lines it prints, by Engine's
 * state and by object transforms. Load sends Console to a StringWriter, so every Engine.Print line
 * is captured. Printed hands back that text and clears it, so each assertion sees only the output
 * of the steps just before it. Engine, Time, Screen and Application hold static state, so each
 * Load resets the screen size, the editor flag and quit before building the scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the stand-in engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    const string Game = "new_scene_with_mountIn rocks";
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts with its own empty writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    // Loads a scene through the example's builders, on a 1280x800 screen.
    void Load(string level, bool editor = false)
    {
        Console.SetOut(output);
        // Register runs on every Load; assigning the same dictionary keys again only overwrites
        // the same builders.
        Program.Register();
        Application.isEditor = editor;
        (Screen.width, Screen.height) = (1280, 800);
        Engine.quit = false;
        Engine.Load(level);
    }

    static void Wait(float seconds, Action input = null)
    {
        // The input is set before the frames run, and Frame clears key and tap when the first
        // frame ends, so the input acts in that frame only.
        input?.Invoke();
        Program.Wait(seconds);
    }

    // A key press or a tap, in one frame.
    static void Key(KeyCode key) => Wait(0.02f, () => Engine.key = key);
    /// <summary>
    /// Wait(0.02f) runs exactly one frame, since 0.02 / 0.02 rounds to 1.
    /// </summary>
    static void Click(float x, float y) => Wait(0.02f, () => Engine.tap = new System.Numerics.Vector2(x, y));

    // What was printed since the last call.
    string Printed()
    {
        var text = output.ToString();
        // Clearing the writer's buffer means the next call returns only output written after this
        // one.
        output.GetStringBuilder().Clear();
        return text;
    }

    static Transform Find(string name) => Engine.live.Find(g => g.name == name).transform;

    [Fact]
    public void PlayShowsTheLoadingScreenWhereEscapeDoesNothingAndLoadsTheGameAfterTenSeconds()
    {
        Load("menu");
        Wait(0.1f);
        // This tap falls on the play button on the 1280x800 screen; the Escape that follows must
        // not open the quit dialog, so quit_bg must not appear.
        Click(444, 746);
        Key(KeyCode.Escape);
        Wait(0.1f);
        var printed = Printed();
        Assert.Contains("SendMessage HideBanner has no receiver!", printed);
        Assert.Contains("AudioSource menu music mute true", printed);
        Assert.Contains("GUI loading_ (0,0 1280x800)", printed);
        Assert.DoesNotContain("quit_bg", printed);
        // The Escape frame, 5 frames and these 490 frames put the clock 9.92 s after the tap
        // frame, with the menu still loaded; 10 more frames pass the 10 s mark.
        Wait(9.8f);
        Assert.Equal("menu", Engine.level);
        Wait(0.2f);
        Assert.Equal(Game, Engine.level);
    }

    [Fact]
    public void OnAnotherScreenTheScaledTapHitsPlayAndATapOnTheLoadingScreenLoads()
    {
        Load("menu");
        (Screen.width, Screen.height) = (1920, 1200);
        Wait(0.02f);
        Click(444, 746);
        Assert.DoesNotContain("loading_", Printed());
        // 666,1119 is 444,746 times 1.5, so this tap hits play where the unscaled one missed. The
        // next tap lands on the loading screen, and a pending level loads at the end of its frame,
        // so the level has changed by the time Click returns.
        Click(666, 1119);
        Click(10, 10);
        Assert.Equal(Game, Engine.level);
    }

    [Fact]
    public void MoreGamesOpensTheStore()
    {
        Load("menu");
        Click(836, 746);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", Printed());
    }

    [Fact]
    public void EscapeOpensTheQuitDialogNoOrEscapeClosesItAndYesQuits()
    {
        Load("menu");
        Wait(0.02f);
        Key(KeyCode.Escape);
        // The dialog is centred: (1280 - 500) / 2 = 390 and (800 - 300) / 2 = 250.
        Assert.Contains("GUI quit_bg (390,250 500x300) | yes", Printed());
        // This tap falls on the dialog's no button, after which the menu's patti texture must be
        // drawn again.
        Click(743, 450);
        Wait(0.02f);
        Assert.Contains("GUI patti", Printed());
        // A second Escape opens the dialog and a third closes it, so the last GUI line printed
        // must end with the mgames button.
        Key(KeyCode.Escape);
        Key(KeyCode.Escape);
        Assert.EndsWith("mgames (660,695 352x102)\n", Printed());
        Key(KeyCode.Escape);
        // Escape reopens the dialog and this tap lands on its yes button.
        Click(536, 450);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ThePlayerWalksAtSpeedWhereTheHeadLooks()
    {
        Load(Game);
        Wait(0.02f);
        // Yaw 90 turns forward (0,0,1) into +x, so 50 frames at speed 3 must move the player 3
        // along x and leave z alone.
        Program.Look(0f, 90f);
        var start = Find("player").position;
        Wait(1f);
        Assert.Equal(start.x + 3f, Find("player").position.x, 2);
        Assert.Equal(start.z, Find("player").position.z, 2);
        Assert.Equal(90f, Find("view").eulerAngles.y, 2);
    }

    [Fact]
    public void AGazeHeldOnTheMarkerStopsTheWalkAfterHalfASecondAndStartsItTwoSecondsLater()
    {
        Load(Game);
        Wait(0.02f);
        var marker = Find("Paon").position;
        // These positions are taken with a level gaze: the marker is 1.5 ahead of the camera and
        // 2.2 below a player built at height 2.2.
        Assert.Equal(Find("camera").position.z + 1.5f, marker.z, 2);
        Assert.Equal(Find("player").position.y - 2.2f, marker.y, 2);
        Printed();
        // The test treats pitch 70 as a gaze held on the marker; the next test uses pitch 30 as a
        // gaze that leaves it for the ground.
        Program.Look(70f, 0f);
        Wait(0.5f);
        Assert.DoesNotContain("red", Printed());
        // Red must first appear between 0.5 s and 0.6 s of gaze.
        Wait(0.1f);
        Assert.Contains("Material Paon mainTexture red", Printed());
        var stopped = Find("player").position;
        // The player must stay put for 1.8 s after stopping, and the marker must turn green within
        // a further 0.5 s.
        Wait(1.8f);
        Assert.Equal(stopped, Find("player").position);
        Assert.DoesNotContain("green", Printed());
        Wait(0.5f);
        Assert.Contains("Material Paon mainTexture green", Printed());
    }

    [Fact]
    public void AGazeThatLeavesForTheGroundBeforeHalfASecondCountsAgain()
    {
        Load(Game);
        Wait(0.02f);
        Program.Look(70f, 0f);
        Wait(0.4f);
        Program.Look(30f, 0f);
        // Each stretch on the marker lasts 0.4 s, short of 0.5 s, and the look at pitch 30 in
        // between must restart the count, so there is no red after 0.8 s of gaze in all.
        Wait(0.1f);
        Program.Look(70f, 0f);
        Wait(0.4f);
        Assert.DoesNotContain("red", Printed());
    }

    [Fact]
    public void EscapePausesWithAnAdResumeOrEscapeGoesOnAndMenuLoadsTheMenu()
    {
        Load(Game);
        Wait(0.1f);
        Printed();
        Key(KeyCode.Escape);
        var printed = Printed();
        // The two ad calls must print in this order, on consecutive lines.
        Assert.Contains("HeyzapAds.start YOUR_HEYZAP_PUBLISHER_ID\nHZInterstitialAd.show", printed);
        Assert.Contains("AudioSource game music mute true", printed);
        Assert.Contains("GUI gp_tex (440,250 400x300)", printed);
        // Every live position is recorded, so the test can show that 50 paused frames move
        // nothing.
        var still = Engine.live.Select(g => g.transform.position).ToList();
        Wait(1f);
        Assert.Equal(still, Engine.live.Select(g => g.transform.position));
        // This tap lands on the resume button, and timeScale must be back at 1.
        Click(720, 460);
        Assert.Equal(1f, Time.timeScale);
        // An Escape pauses and a second Escape resumes, so timeScale must again be 1.
        Key(KeyCode.Escape);
        Key(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Key(KeyCode.Escape);
        // The menu button loads the menu, and timeScale must still be 1 in the menu's first frame.
        Click(558, 460);
        Assert.Equal("menu", Engine.level);
        Wait(0.02f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TapsHalfASecondApartWalkQuickerTapsRunAndSilenceIdles()
    {
        Load(Game);
        Wait(0.1f);
        // spl is drawn twice, side by side, each taking half of the 1280 width.
        Assert.Contains("GUI spl (0,0 640x800) | spl (640,0 640x800)", Printed());
        Wait(1.5f);
        Assert.Contains("GUI (nothing)", Printed());
        // The taps fall in frames 0 and 25, with 24 waiting frames between, so they are 0.5 s
        // apart; JoystickButton5 must count as a tap just as JoystickButton0 does.
        Key(KeyCode.JoystickButton0);
        Wait(0.48f);
        Key(KeyCode.JoystickButton5);
        Wait(0.02f);
        Assert.Contains("Animator avatar walk true", Printed());
        // The next tap comes 15 frames, or 0.3 s, later and must switch the avatar to run; 0.9 s
        // without taps must then give idle.
        Wait(0.28f);
        Key(KeyCode.JoystickButton0);
        Wait(0.02f);
        Assert.Contains("Animator avatar run true", Printed());
        Wait(0.9f);
        Assert.Contains("Animator avatar idle true", Printed());
        Program.Look(0f, 90f);
        Wait(0.02f);
        // Turning the head to yaw 90 must turn the avatar to yaw 90 as well.
        Assert.Equal(90f, Find("avatar").eulerAngles.y, 2);
        // Frames of 0.01 s: each tap falls in a frame with no FixedUpdate step.
        for (int i = 0; i < 52; i++)
        {
            // Taps fall on loop passes 0 and 50, which are 0.5 s apart at 0.01 s a frame; no key
            // is set on the passes between them.
            Engine.key = i % 50 == 0 ? KeyCode.JoystickButton0 : null;
            Engine.Frame(0.01f);
        }
        Assert.Contains("Animator avatar walk true", Printed());
    }

    [Fact]
    public void InTheEditorTheOnScreenButtonTapsAndTheJoystickDoesNot()
    {
        Load(Game, editor: true);
        Wait(0.1f);
        // In the editor, two joystick taps 0.5 s apart must not start the walk, but two taps on
        // the on-screen button at 1200,700 must.
        Key(KeyCode.JoystickButton0);
        Wait(0.48f);
        Key(KeyCode.JoystickButton0);
        Wait(0.02f);
        Assert.DoesNotContain("walk true", Printed());
        Click(1200, 700);
        Wait(0.48f);
        Click(1200, 700);
        Assert.Contains("Animator avatar walk true", Printed());
    }

    [Fact]
    public void PigeonsComeAtTwoAndTwentySecondsEachReplacesItsCopyAndTheyFlyTheWaypoints()
    {
        Load(Game);
        Wait(1.9f);
        Assert.DoesNotContain("Instantiate", Printed());
        Wait(3.1f);
        Assert.Contains("Instantiate kabootar(Clone)", Printed());
        var pigeon = Find("kabootar(Clone)");
        // The clone starts at (0,20,0), so point0 at (0,20,50) lies straight ahead along z (yaw
        // 0). point1 lies +x of point0 (yaw 90), and the way back to point0 is yaw 270; the ranges
        // allow for the turns.
        Assert.Equal(0f, pigeon.eulerAngles.y, 2);
        Wait(3f);
        Assert.InRange(pigeon.eulerAngles.y, 60f, 100f);
        Wait(3f);
        Assert.InRange(pigeon.eulerAngles.y, 250f, 290f);
        Wait(30f);
        // By this point the non-looping kabootar2 clone must have stopped, and it must still be
        // unchanged 1.1 s later.
        var stopped = Find("kabootar2(Clone)").position;
        Wait(1.1f);
        Assert.Equal(stopped, Find("kabootar2(Clone)").position);
        // A new kabootar clone replaces the old one: Instantiate, Destroy and Instantiate must
        // print in this order, and only one kabootar clone may stay live.
        Assert.Contains("Instantiate kabootar2(Clone)\nDestroy kabootar(Clone)\nInstantiate kabootar(Clone)\n", Printed());
        Assert.Single(Engine.live, g => g.name == "kabootar(Clone)");
    }

    [Fact]
    public void DinosaursWalkAndTheFirstSnapsBackToItsStartEveryMinute()
    {
        Load(Game);
        Wait(0.02f);
        var dino = Find("dino").position.z;
        var seedha = Find("dino_seedha").position.z;
        Wait(1f);
        // The first dinosaur faces yaw 180, so speed 4 lowers its z by 4 each second; the second
        // dinosaur must lower its z by 2.5 each second.
        Assert.Equal(dino - 4f, Find("dino").position.z, 2);
        Assert.Equal(seedha - 2.5f, Find("dino_seedha").position.z, 2);
        Wait(59.5f);
        // At 60.5 s, the range 1520 to 1525 allows at most 1.25 s of walking at speed 4 since the
        // snap back to 1525.
        Assert.InRange(Find("dino").position.z, 1520f, 1525f);
    }

    [Fact]
    public void TheEngineRunsWaitHiWaitsCoroutineThroughItsOneWaitAndEachDummyIsFresh()
    {
        Load(Game);
        Wait(0.02f);
        // The coroutine from Start is queued as a timer in the first frame, and it must have
        // finished within the next 1.1 s.
        Assert.Contains(Engine.timers, t => t.behaviour is wait_hi_wait && t.coroutine != null);
        Wait(1.1f);
        Assert.DoesNotContain(Engine.timers, t => t.behaviour is wait_hi_wait);
        var fly = Engine.live.Find(g => g.name == "controller").GetComponent<controller>().kabootar.GetComponent<again_fly>();
        // Called directly, dummy's enumerator yields one WaitForSeconds and then ends; a second
        // call must give a new enumerator that starts over.
        var first = fly.dummy();
        Assert.True(first.MoveNext());
        Assert.IsType<WaitForSeconds>(first.Current);
        Assert.False(first.MoveNext());
        Assert.True(fly.dummy().MoveNext());
    }
}
