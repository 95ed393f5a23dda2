/*
 * Exercises the UI helpers in the script DLL by calling their static methods and setting their
 * static flags directly, then reads back sprites, texts and scaleform methods through the Play
 * helpers. The draw helpers are checked right after a single call, with no frames played. The
 * wall, shard, title card and countdown flows run on UI's Tick, advanced with Until. Their timings
 * come from StandIn.GameTime, or from frame gaps multiplied by StandIn.Step.
 */
using System.Drawing;
using GTA;
using GTA.Math;
using static GTAO_Nano_Drone.Tests.Play;
using Record = GTA.Record;

namespace GTAO_Nano_Drone.Tests;

/// <summary>UI driven as a script in the same DLL drives it: by its static calls and flags, with its Tick run by the runner.</summary>
public class UITests
{
    // The natives that UI.HudandRadar and UI.ClearDrawOrigin call by number.
    const string DisplayHud = "0xA6294919E56FF02A", DisplayRadar = "0xA0EBB943C300E693", ClearDrawOrigin = "0xFF0B610F6BE0D7AF";

    /// <summary>
    /// Loads from the Assembly object rather than from a file path, so the runner ticks the same UI
    /// type whose statics the tests set.
    /// </summary>
    static ScriptRunner LoadUI() => ScriptRunner.Load(typeof(UI).Assembly);

    /// <summary>
    /// Rounding to 3 decimals lets float arguments compare exactly with the expected doubles.
    /// </summary>
    static double Round(object value) => System.Math.Round(Convert.ToDouble(value), 3);

    [Fact]
    public void TimerBarsShowTimeProgressAndDotsEachRowHigher()
    {
        LoadUI();
        // 65000 ms is one minute and five seconds, which reads back as the text 1.05.
        UI.DrawTime("TIME", 65000);
        UI.DrawProgressBar("HP", 0.5f, 255, 255, 255, 255);
        UI.DrawCollectItemBar(new List<bool> { true, false, true }, "ITEMS", new Vector2(), Color.Red);
        UI.DrawCollectItemBar_Count(2, 3, "COUNT", new Vector2(), Color.Red);

        Assert.Contains("1.05", Texts());
        // Each bar's background sits 0.04 higher than the one before, starting from 0.97.
        Assert.Equal(new[] { 0.97, 0.93, 0.89, 0.85 }, Sprites("all_black_bg").Select(bar => Round(bar.Args[3])));
        Record fill = Sprites("damagebarfill_128").Last();
        // The progress bar is the second row, so its fill Y is 0.93; a value of 0.5 gives a fill
        // width of 0.04.
        Assert.Equal(new[] { 0.93, 0.04 }, new[] { Round(fill.Args[2]), Round(fill.Args[4]) });
        List<Record> dots = Sprites("circle_checkpoints_outline").ToList();
        // Three dots per bar at X 0.91, 0.92 and 0.93. Argument 8, the green channel, is 0 for
        // items drawn in red and 255 otherwise, so Count(2, 3) matches the first two items.
        Assert.Equal(new[] { 0.91, 0.92, 0.93, 0.91, 0.92, 0.93 }, dots.Select(dot => Round(dot.Args[2])));
        Assert.Equal(new object[] { 0, 255, 0, 0, 0, 255 }, dots.Select(dot => dot.Args[8]));
    }

    [Fact]
    public void HeistPassedBuildsTheWallOrFallsBackToAShardAndGivesControlBack()
    {
        ScriptRunner runner = LoadUI();
        UI.HeistName = "The Job";
        UI.HeistMedal = "gold";
        UI.HeistTake = 50000;
        UI.HeistSubitle = "Clean";
        UI.HeistPassedScreen = 0;
        UI.ShowHeistPassed = true;
        // The wall is built within 10 frames, and the player loses control while it shows.
        runner.Until(() => Methods("SHOW_STAT_WALL").Any(), 10);
        Assert.False(Game.Player.CanControlCharacter);
        Assert.Equal(new object[] { "CELEB_HEIST", "The Job", "Clean", "", true, true, true }, Methods("ADD_MISSION_RESULT_TO_WALL")[0].Args);
        List<Method> medal = Methods("ADD_STAT_TO_TABLE");
        Assert.Equal(3, medal.Count);
        Assert.Equal(new object[] { "CELEB_HEIST", "CELEB_PSCORE", "Player", "GOLD", "Player", true, true, false, "HUD_COLOUR_GOLD" }, medal[0].Args);
        Assert.Equal(new object[] { "CELEB_HEIST", "SUMMARY", 0, 50000, "TOTAL CASH EARNED", "", "", "", 3, 3 }, Methods("ADD_INCREMENTAL_CASH_WON_STEP")[0].Args);

        int shown = StandIn.GameTime;
        // The wall stays up for about 15 seconds. After that, control, HUD and radar come back and
        // the screen index resets to -1.
        runner.Until(() => !UI.ShowHeistPassed, 800);
        Assert.InRange(StandIn.GameTime - shown, 15000, 15000 + 2 * StandIn.Step);
        Assert.True(Game.Player.CanControlCharacter);
        Assert.Equal(new object[] { true, true }, new[] { Calls(DisplayHud).Last().Args[0], Calls(DisplayRadar).Last().Args[0] });
        Assert.Equal(-1, UI.HeistPassedScreen);

        // Movies that take longer than a frame to load: the wall is abandoned for a shard on its own movie.
        runner = LoadUI();
        // When movies load this slowly the wall never shows; the shard appears instead, control
        // returns, and ShowHeistPassed clears.
        StandIn.MovieLoadTime = 100;
        UI.HeistPassedScreen = 0;
        UI.ShowHeistPassed = true;
        runner.Until(() => Methods("SHOW_SHARD_MIDSIZED_MESSAGE").Any() && !UI.ShowScaleform, 700);
        Assert.Empty(Methods("SHOW_STAT_WALL"));
        Method shard = Methods("SHOW_SHARD_MIDSIZED_MESSAGE").Single();
        Assert.Equal(new object[] { "Heist Passed", "Player Completed  The Job" }, shard.Args);
        // The shard is drawn on the handle of MIDSIZED_MESSAGE, not on the wall's movie.
        Assert.Equal(GTA.Native.Function.Call<int>(GTA.Native.Hash.REQUEST_SCALEFORM_MOVIE, "MIDSIZED_MESSAGE"), shard.Movie);
        Assert.True(Game.Player.CanControlCharacter);
        Assert.Equal(new object[] { true, true }, new[] { Calls(DisplayHud).Last().Args[0], Calls(DisplayRadar).Last().Args[0] });
        Assert.False(UI.ShowHeistPassed);
    }

    [Fact]
    public void HeistFailedBuildsTheFailedWallForFiveSeconds()
    {
        ScriptRunner runner = LoadUI();
        UI.HeistName = "The Job";
        UI.HeistFailedReason = "The crew died";
        UI.HeistPassedScreen = 0;
        UI.ShowHeistFailed = true;
        runner.Until(() => Methods("SHOW_STAT_WALL").Any(), 10);
        Assert.Equal(new object[] { "CELEB_FAILED", "The Job", "FAILED", "The crew died", true, true, true }, Methods("ADD_MISSION_RESULT_TO_WALL")[0].Args);
        int shown = StandIn.GameTime;
        runner.Until(() => !UI.ShowHeistFailed, 300);
        // The failed wall lasts 5000 ms, give or take two frames.
        Assert.InRange(StandIn.GameTime - shown, 5000, 5000 + 2 * StandIn.Step);
        Assert.True(Game.Player.CanControlCharacter);
    }

    [Fact]
    public void ShardShowsTitleAndDescriptionThenAnimatesOutAndGoesIdle()
    {
        ScriptRunner runner = LoadUI();
        UI.scaleformTitle = "PASSED";
        UI.scaleformDescription = "All done";
        UI.Passed_Index = 0;
        UI.ShowScaleform = true;
        // Passed_Index returning to -1 marks the shard flow as finished.
        runner.Until(() => UI.Passed_Index == -1, 700);
        Method shard = Methods("SHOW_SHARD_MIDSIZED_MESSAGE").Single();
        Assert.Equal(new object[] { "PASSED", "All done" }, shard.Args);
        Assert.Equal(GTA.Native.Function.Call<int>(GTA.Native.Hash.REQUEST_SCALEFORM_MOVIE, "MIDSIZED_MESSAGE"), shard.Movie);
        // SHARD_ANIM_OUT comes on a later frame than the message.
        Assert.True(Methods("SHARD_ANIM_OUT").Single().Frame > shard.Frame);
        Assert.False(UI.ShowScaleform);
    }

    [Fact]
    public void MissionTitleCardShowsTheNameNotifiesAndLeaves()
    {
        ScriptRunner runner = LoadUI();
        UI.DisplayMissionName("Finale");
        runner.Until(() => !UI.ShowScaleformMissionName, 500);
        Assert.Equal(new object[] { "intro", "CELEB_MISSION", "Finale", "", "" }, Methods("ADD_INTRO_TO_WALL")[0].Args);
        int wall = Methods("SHOW_STAT_WALL").Last().Frame;
        int notify = Calls("PLAY_SOUND_FRONTEND").Single(call => (string)call.Args[1] == "Mission_Pass_Notify").Frame;
        int gone = Calls(DisplayHud).Last().Frame;
        // The notify sound plays about 350 ms after the wall appears, and the HUD returns about
        // 6000 ms after it.
        Assert.InRange((notify - wall) * StandIn.Step, 350, 350 + 2 * StandIn.Step);
        Assert.InRange((gone - wall) * StandIn.Step, 6000, 6000 + 4 * StandIn.Step);
        Assert.Equal(true, Calls(DisplayHud).Last().Args[0]);
    }

    [Fact]
    public void CountdownShowsThreeTwoOneGoAndTheConditionalShardItsMessage()
    {
        ScriptRunner runner = LoadUI();
        UI.Passed_Index = 0;
        UI.ShowCountdown = true;
        runner.Until(() =>
        {
            // scaleformCountdown is called on every frame inside the condition, so the countdown
            // only advances while it keeps being called.
            UI.scaleformCountdown(UI.ScaleformSound.Positive, "GO", UI.ScaleformColour.Green);
            return UI.Passed_Index == -1;
        });
        List<Method> messages = Methods("SET_MESSAGE");
        Assert.Equal(new object[] { "NUMBER", "NUMBER", "NUMBER", "CNTDWN_GO" }, messages.Select(message => message.Args[0]));
        // The first three messages carry the numbers 3, 2 and 1, followed by the GO label, each
        // about one second after the last.
        Assert.Equal(new object[] { 3, 2, 1 }, messages.Take(3).Select(message => message.Args[1]));
        Assert.All(messages.Zip(messages.Skip(1)), pair => Assert.InRange((pair.Second.Frame - pair.First.Frame) * StandIn.Step, 1000, 1000 + StandIn.Step));
        Assert.False(UI.ShowCountdown);

        UI.Passed_Index = 0;
        runner.Until(() =>
        {
            // The conditional shard is driven the same way, one call per frame, and sends a single
            // notification.
            UI.scaleformmMissionName(UI.ScaleformSound.Positive, "Heist", "Get in", UI.ScaleformColour.Green);
            return UI.Passed_Index == -1;
        }, 700);
        Assert.Equal(new object[] { "Heist", "Get in" }, Methods("SHOW_COND_SHARD_MESSAGE").Single().Args);
        Assert.Single(Calls("notification"));
    }

    [Fact]
    public void TargetMarkersFrameTheTargetAndPointAtItOffScreen()
    {
        LoadUI();
        UI.DrawBoxAroundTarget(new Vector3(0f, 10f, 0f));
        UI.DrawBoxAroundTarget(new Vector3(0f, 10f, 0f), true);
        // The two calls draw seven corners between them; argument 6 holds the rotations 0, 90,
        // 270, 180, then 90, 270, 180. Each call clears the draw origin once.
        Assert.Equal(new object[] { 0f, 90f, 270f, 180f, 90f, 270f, 180f }, Sprites("hud_corner").Select(corner => corner.Args[6]));
        Assert.Equal(2, Calls(ClearDrawOrigin).Count());

        World.RenderingCamera = World.CreateCamera(new Vector3(0f, 0f, 10f), Vector3.Zero, 50f);
        // A target 40 ahead of the camera at the same height is on screen, so no arrow is drawn.
        UI.DrawArrowAroundTarget(new Vector3(0f, 50f, 10f));
        Assert.Empty(Sprites("hudArrow"));
        UI.DrawArrowAroundTarget(new Vector3(2000f, -2000f, 10f));
        Record arrow = Sprites("hudArrow").Single();
        // For a target behind and to the right, the arrow sits at a radius of 0.19 from the screen
        // centre at 135 degrees: 0.5 + 0.19 × sin 135° ≈ 0.634 on both axes.
        double offset = 0.19 * System.Math.Sin(135 * System.Math.PI / 180);
        Assert.Equal(new[] { Round(0.5 + offset), Round(0.5 + offset), 135.0 }, new[] { Round(arrow.Args[2]), Round(arrow.Args[3]), Round((Convert.ToDouble(arrow.Args[6]) + 360) % 360) });
        // Alpha fades with distance: 2000√2 ≈ 2828.4, and (2828.4 − 1000) / 2500 ≈ 0.7314, so 255
        // × 0.2686 ≈ 68.5, which rounds to 69.
        Assert.Equal((int)System.Math.Round(255 * (1 - (2000 * System.Math.Sqrt(2) - 1000) / 2500)), arrow.Args[10]);
    }
}
