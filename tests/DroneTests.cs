/*
 * Drives the drone script frame by frame on the StandIn world and checks what it leaves there:
 * entities, cameras, recorded native calls, and scaleform methods read back through the Play
 * helpers. Each test gets a runner from Load or Launch. It then presses controls for single frames
 * with Play and advances with Until, which plays empty frames until a condition holds. A mark
 * taken from StandIn.Frame lets a check count only the calls made after that point in the test.
 * Together the tests cover the key setting, the launch scene, flight, boost, both weapons, the
 * HUD, the exit paths and unloading.
 */
using GTA;
using GTA.Math;
using Record = GTA.Record;
using static GTAO_Nano_Drone.Tests.Play;

namespace GTAO_Nano_Drone.Tests;

public class DroneTests
{
    /// <summary>
    /// A numeric UseDroneKey is expected to select Attack, while a missing file or a non-numeric
    /// value leaves the key on PhoneCameraFocusLock.
    /// </summary>
    [Theory]
    [InlineData("[Drone]\nUseDroneKey=24\n", Control.Attack)]
    [InlineData(null, Control.PhoneCameraFocusLock)]
    [InlineData("[Drone]\nUseDroneKey=left\n", Control.PhoneCameraFocusLock)]
    public void SettingsFileSetsTheDroneKey(string ini, Control key)
    {
        // The ini is placed under scripts in a temp folder that becomes the current directory, so
        // the runner loaded inside the try reads it; the finally block restores the old directory
        // so later tests do not run inside the temp folder.
        string before = Directory.GetCurrentDirectory();
        string folder = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(folder, "scripts"));
        if (ini != null)
            File.WriteAllText(Path.Combine(folder, "scripts", "GTAO_Nano_Drone.ini"), ini);
        Directory.SetCurrentDirectory(folder);
        try
        {
            ScriptRunner runner = Load();
            // Pressing the other candidate key first makes the False check fail for a script that
            // launches on any key.
            runner.Play(key == Control.Attack ? Control.PhoneCameraFocusLock : Control.Attack);
            runner.Play();
            Assert.False(Launching());
            // Only the configured key starts the synchronized scene that Launching looks for.
            runner.Play(key);
            Assert.True(Launching());
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
        }
    }

    [Fact]
    public void KeyLaunchesTheDroneAfterTheEnterScene()
    {
        ScriptRunner runner = Load();
        runner.Play(Control.PhoneCameraFocusLock);
        // The press spawns a phone prop and a quad prop straight away, but the flyable drone props
        // only appear after the enter scene.
        Assert.Equal(new[] { "ch_prop_ch_phone_ing_02a", "ba_prop_battle_drone_quad" }, StandIn.Entities.OfType<Prop>().Select(prop => prop.Model.ToString()));
        // Argument 3 of TASK_SYNCHRONIZED_SCENE holds the clip name.
        Assert.Equal("enter", Calls("TASK_SYNCHRONIZED_SCENE").Single().Args[3]);
        Assert.Null(Drone);

        runner.Until(() => Drone != null);
        // The enter clip is followed by use_01 by the time the drone exists.
        Assert.Equal(new object[] { "enter", "use_01" }, Calls("TASK_SYNCHRONIZED_SCENE").Take(2).Select(call => call.Args[3]));
        // SET_HEADING is the first sign that the HUD is being drawn, so it marks the end of the
        // launch.
        runner.Until(() => Methods("SET_HEADING").Any());
        Entity drone = Drone;
        // The drone uses two props with the same model; the Drone helper picks the first.
        Assert.Equal(2, StandIn.Entities.Count(entity => entity.Model.ToString() == "m24_2_prop_m42_drone_01a"));
        Assert.Equal(200, HiddenPed.Health);
        Assert.False(HiddenPed.IsVisible);
        // The hidden ped is held 0.5 above the drone, compared to 3 decimals.
        Assert.Equal(drone.Position.Z + 0.5f, HiddenPed.Position.Z, 3);
        Assert.Equal(627, (int)drone.AttachedBlip.Sprite);
        Assert.NotNull(World.RenderingCamera);
        Assert.Contains(Calls("REQUEST_SCALEFORM_MOVIE"), call => (string)call.Args[0] == "DRONE_CAM");
        Assert.True(Game.Player.Character.IsPositionFrozen);
    }

    [Fact]
    public void KeyDoesNothingOnAGamepadWhileFlyingOrWhileTheKeyboardIsOpen()
    {
        ScriptRunner runner = Load();
        // A press made with the gamepad as input method does not launch.
        runner.Play(new[] { Control.PhoneCameraFocusLock }, null, InputMethod.GamePad);
        Assert.False(Launching());
        // One frame with the on-screen keyboard open, then a press on the frame it closes, which
        // is also refused.
        StandIn.KeyboardOpen = true;
        runner.Play();
        StandIn.KeyboardOpen = false;
        runner.Play(Control.PhoneCameraFocusLock);
        Assert.False(Launching());
        // Plays empty frames until game time passes 5100 ms, at most 300 of them; after that the
        // same press launches.
        runner.Until(() => StandIn.GameTime > 5100, 300);
        runner.Play(Control.PhoneCameraFocusLock);
        Assert.True(Launching());

        Launch(runner);
        // The entity count and frame are snapshotted so the next press can be shown to spawn
        // nothing and start no new enter scene.
        int entities = StandIn.Entities.Count, from = StandIn.Frame;
        runner.Play();
        runner.Play(Control.PhoneCameraFocusLock);
        Assert.Equal(entities, StandIn.Entities.Count);
        Assert.DoesNotContain(Calls("TASK_SYNCHRONIZED_SCENE", from), call => (string)call.Args[3] == "enter");
    }

    [Fact]
    public void DroneFliesClimbsDescendsTurnsAndHovers()
    {
        ScriptRunner runner = Launch();
        Entity drone = Drone;
        Vector3 start = drone.Position;
        runner.Play(Control.MoveUpOnly);
        runner.Play(Control.MoveUpOnly);
        // Two forward frames at 15 units per second cover 2 × 15 × Step / 1000; with a 20 ms step
        // that is 0.6. X stays put, so at the starting heading forward has no X part.
        Assert.Equal(2 * 15f * StandIn.Step / 1000f, drone.Position.DistanceTo(start), 3);
        Assert.Equal(start.X, drone.Position.X, 3);

        // A mouse frame with LookLeftRight -1 and LookUpDown -10 is expected to give heading 8 and
        // a pitch of 25 on the last entity with the drone model, the second prop.
        runner.Play(new[] { Control.MoveUpOnly }, new Dictionary<Control, float> { [Control.LookLeftRight] = -1f, [Control.LookUpDown] = -10f }, InputMethod.MouseAndKeyboard);
        Assert.Equal(8f, drone.Heading, 3);
        Assert.Equal(25f, StandIn.Entities.Last(entity => entity.Model.Equals(drone.Model)).Rotation.X, 3);
        start = drone.Position;
        runner.Play(Control.MoveUpOnly);
        Assert.True(drone.Position.X < start.X, "at heading 8 forward leans to -X");

        // Starting 0.5 below 200, twenty Sprint frames leave Z between 200 and 200.1, so the climb
        // stops at the ceiling.
        drone.Position = new Vector3(0f, 0f, 199.5f);
        for (int i = 0; i < 20; i++)
            runner.Play(Control.Sprint);
        Assert.InRange(drone.Position.Z, 200f, 200.1f);

        // From Z 1, twenty Duck frames stop the descent at about 0.2 above ground;
        // PhoneExtraOption on the gamepad gives the same floor.
        drone.Position = new Vector3(0f, 0f, 1f);
        for (int i = 0; i < 20; i++)
            runner.Play(Control.Duck);
        Assert.InRange(drone.HeightAboveGround, 0.15f, 0.25f);
        drone.Position = new Vector3(0f, 0f, 1f);
        for (int i = 0; i < 20; i++)
            runner.Play(new[] { Control.PhoneExtraOption }, null, InputMethod.GamePad);
        Assert.InRange(drone.HeightAboveGround, 0.15f, 0.25f);

        // With no input for two frames the drone is frozen and its position does not change at
        // all.
        start = drone.Position;
        runner.Play();
        runner.Play();
        Assert.True(drone.IsPositionFrozen);
        Assert.Equal(start, drone.Position);
    }

    [Fact]
    public void BoostDoublesTheSpeedAtAFullMeterThenRefills()
    {
        ScriptRunner runner = Launch();
        Entity drone = Drone;
        runner.Play(Control.VehicleHandbrake);
        Vector3 start = drone.Position;
        // Measured on the second boost frame: 30 units per second, twice the normal 15.
        runner.Play(Control.VehicleHandbrake);
        Assert.Equal(30f * StandIn.Step / 1000f, drone.Position.DistanceTo(start), 3);
        // A single press keeps draining the meter over empty frames until it reads below zero; the
        // second press then comes while the meter is not full.
        runner.Until(() => Ints("SET_BOOST_PERCENTAGE").Last() < 0);
        runner.Play(Control.VehicleHandbrake);
        runner.Until(() => Ints("SET_BOOST_PERCENTAGE").Last() == 100);

        List<int> meter = Ints("SET_BOOST_PERCENTAGE").SkipWhile(value => value == 100).ToList();
        int lowest = meter.IndexOf(meter.Min());
        // Dropping 3 per frame from 100 gives 97, 94 … down to -2, the first value below zero; the
        // meter then climbs 1 per frame back to 100.
        Assert.All(meter.Take(lowest + 1).Zip(meter.Skip(1).Take(lowest)), pair => Assert.Equal(-3, pair.Second - pair.First));
        Assert.All(meter.Skip(lowest).Zip(meter.Skip(lowest + 1)), pair => Assert.Equal(1, pair.Second - pair.First));
        Assert.Equal(97, meter[0]);
    }

    [Fact]
    public void StunShotFiresOnceOnAFullMeter()
    {
        ScriptRunner runner = Launch();
        int from = StandIn.Frame;
        // Ten frames of Attack produce exactly one shot.
        for (int i = 0; i < 10; i++)
            runner.Play(Control.Attack);
        Record shot = Calls("SHOOT_SINGLE_BULLET_BETWEEN_COORDS", from).Single();
        Assert.Equal(unchecked((int)0x3656C8C1), shot.Args[8]);
        // Argument 9, the shooter, is the hidden ped.
        Assert.Same(HiddenPed, shot.Args[9]);
        Assert.Contains(Calls("PLAY_SOUND_FRONTEND", from), call => (string)call.Args[1] == "Shock_Fire");
        // The last tranquilize reading is 76, which is 100 less 3 for each of eight steps.
        Assert.Equal(100 - 3 * 8, Ints("SET_TRANQUILIZE_PERCENTAGE").Last());
    }

    [Fact]
    public void MachineGunFiresEvery200msUntilTheMeterRunsOutThenRecharges()
    {
        ScriptRunner runner = Launch();
        int from = StandIn.Frame;
        // Over 201 Aim frames the gun fires 21 times at 200 ms spacing. Each shot takes 5 from the
        // meter, so 100 − 21 × 5 = −5, and the meter then refills within 110 frames without
        // further shots.
        for (int i = 0; i < 201; i++)
            runner.Play(Control.Aim);
        List<Record> shots = Calls("SHOOT_SINGLE_BULLET_BETWEEN_COORDS", from).ToList();
        Assert.Equal(21, shots.Count);
        Assert.All(shots.Zip(shots.Skip(1)), pair => Assert.Equal(200 / StandIn.Step, pair.Second.Frame - pair.First.Frame));
        Assert.All(shots, shot => Assert.Equal(unchecked((int)0xDBBD7280), shot.Args[8]));
        runner.Play();
        // This meter is sent as a float, unlike the integer boost and tranquilize meters.
        Assert.Equal(-5f, Methods("SET_CANNON_PERCENTAGE").Last().Args[0]);
        runner.Until(() => (float)Methods("SET_CANNON_PERCENTAGE").Last().Args[0] == 100f, 110);
        Assert.Equal(21, Calls("SHOOT_SINGLE_BULLET_BETWEEN_COORDS", from).Count());
    }

    [Fact]
    public void HudShowsTheMetersHeadingButtonsAndHealth()
    {
        ScriptRunner runner = Launch();
        int from = StandIn.Frame;
        // The health is lowered so the damage bar fill has a value to check.
        HiddenPed.Health = 150;
        runner.Play();
        // Requesting DRONE_CAM again returns the handle the script draws to, so HUD methods can be
        // filtered by movie.
        int droneCam = GTA.Native.Function.Call<int>(GTA.Native.Hash.REQUEST_SCALEFORM_MOVIE, "DRONE_CAM");
        List<Method> hud = Methods(null, from).Where(method => method.Movie == droneCam).ToList();
        Assert.Equal(100, hud.Single(method => method.Name == "SET_BOOST_PERCENTAGE").Args[0]);
        Assert.Equal(100, hud.Single(method => method.Name == "SET_TRANQUILIZE_PERCENTAGE").Args[0]);
        Assert.Equal(100f, hud.Single(method => method.Name == "SET_CANNON_PERCENTAGE").Args[0]);
        // The heading shown is the camera yaw minus 180, rounded.
        Assert.Equal((int)System.Math.Round(World.RenderingCamera.Rotation.Z - 180f), hud.Single(method => method.Name == "SET_HEADING").Args[0]);
        // The first button slot uses the keyboard label t_21; on a gamepad frame it becomes b_210.
        Assert.Equal(new object[] { 0, "t_21", "Turn" }, Methods("SET_DATA_SLOT", from).First().Args);
        Record fill = Sprites("damagebarfill_128", from).Last();
        Assert.Equal(0.04f, (float)fill.Args[4], 4);
        Assert.Contains(Texts(from), text => (string)text == "Drone HP ");
        Assert.Contains(Calls("PLAY_SOUND_FROM_ENTITY"), call => (string)call.Args[1] == "Flight_loop" && ReferenceEquals(call.Args[2], Drone));

        from = StandIn.Frame;
        runner.Play(Array.Empty<Control>(), null, InputMethod.GamePad);
        Assert.Equal(new object[] { 0, "b_210", "Turn" }, Methods("SET_DATA_SLOT", from).First().Args);
        // instructional_buttons is requested only once across both frames.
        Assert.Single(Calls("REQUEST_SCALEFORM_MOVIE"), call => (string)call.Args[0] == "instructional_buttons");
    }

    [Fact]
    public void SelfDestructOnReloadOrDeathPlaysTheExitSceneAndFreesThePlayer()
    {
        ScriptRunner runner = Launch();
        // Reload self-destructs in a single frame: the drone, hidden ped and cameras are gone and
        // the exit clip is playing.
        runner.Play(Control.Reload);
        Assert.Contains(Calls("PLAY_SOUND_FRONTEND"), call => (string)call.Args[1] == "Self_Destruct");
        Assert.Null(Drone);
        Assert.Null(HiddenPed);
        Assert.Empty(StandIn.Cameras);
        Assert.Equal("exit", Calls("TASK_SYNCHRONIZED_SCENE").Last().Args[3]);
        runner.Play();
        // On the next frame the quad prop is hidden. It is deleted later, leaving the player as
        // the only entity and unfrozen.
        Assert.False(StandIn.Entities.Single(entity => entity.Model.ToString() == "ba_prop_battle_drone_quad").IsVisible);
        runner.Until(() => StandIn.Entities.Count == 1);
        Assert.False(Game.Player.Character.IsPositionFrozen);

        Launch(runner);
        // A dead hidden ped ends the flight the same way as Reload.
        HiddenPed.Health = 0;
        runner.Play();
        Assert.Null(Drone);
        Assert.Equal("exit", Calls("TASK_SYNCHRONIZED_SCENE").Last().Args[3]);
    }

    [Fact]
    public void UnloadDeletesWhatTheScriptsMadeAndStopsTheSound()
    {
        ScriptRunner runner = Launch();
        // Argument 0 of PLAY_SOUND_FROM_ENTITY is the sound id that STOP_SOUND must receive on
        // unload.
        int sound = (int)Calls("PLAY_SOUND_FROM_ENTITY").Single().Args[0];
        runner.Unload();
        Assert.Equal(new Entity[] { Game.Player.Character }, StandIn.Entities);
        Assert.Empty(StandIn.Cameras);
        Assert.Contains(Calls("STOP_SOUND"), call => (int)call.Args[0] == sound);
        Assert.False(Game.Player.Character.IsPositionFrozen);
    }
}
