/*
 * Runs a drone mode as a Script that is driven entirely by its Tick handler and by static fields.
 * A key press on foot first plays an "enter" synchronized scene with a phone prop and a drone
 * prop. When that scene ends, CreateDrone spawns the real drone prop, an invisible ped that holds
 * the drone's health and fires its shots, a second prop that carries orientation and the camera,
 * and a script camera. While UsingDrone is set, each tick moves the drone from the controls, fills
 * the DRONE_CAM scaleform and the instructional buttons, and drains or refills the boost,
 * tranquilizer and machine-gun meters. Reload, or the ped's death, calls DeleteDrone and plays the
 * "exit" scene, and Aborted runs a cleanup without the delays that DeleteDrone has.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GTA;
using GTA.Native;
using GTA.Math;
using GTA.UI;
using System.Drawing;
namespace GTAO_Nano_Drone
{
    /// <summary>
    /// Almost all state is static, so the helpers, onTick and onShutdown share one set of entities,
    /// meters and scene flags, and at most one drone exists at a time.
    /// </summary>
    class FlyableDrone : Script
    {
        /// <summary>
        /// OffsetRotX and OffsetRotZ are the accumulated look pitch and yaw in degrees.
        /// ProcessNewPos changes them from mouse or stick input, and the end of each drone tick
        /// copies them onto the rotational prop and the camera.
        /// </summary>
        public static float OffsetRotX = 0f;
        public static float OffsetRotY = 0f;
        public static float OffsetRotZ = 0f;
        public static float FreeCamSpeed = 5f;
        public static bool Lock = false;
        public static float DefaultSpeed = 1.5f;
        public static float ShiftSpeed = 5f;
        /// <summary>
        /// Multiplies the look sensitivity in ProcessNewPos; at 1 the mouse turns by 8 degrees and
        /// the gamepad by 3.5 degrees per full normalized input each tick.
        /// </summary>
        public static float Precision = 1f;
        public static bool FreezeTime = false;
        public static float SpeedMult;
        public static Camera Cam;
        /// <summary>
        /// Set to 0.35 while boost is active and to 0.15 otherwise; the velocities below are
        /// computed from their own constant speeds.
        /// </summary>
        public float CurrentSpeed = 0.15f;
        public static int DroneScaleform;
        /// <summary>
        /// The three meters run from 100 (full) downward and are sent to the HUD each tick. They
        /// can dip below zero, because they drop in steps of 3 or 5 before the checks run.
        /// </summary>
        public static int BoostPerc = 100;
        public static int TranqPerc = 100;
        public static int MachineGunPerc = 100;
        public static Prop Drone;
        /// <summary>
        /// An invisible ped attached to the drone. Its Health drives the HP bar, its death ends the
        /// drone session, and it is passed as the owner of every shot.
        /// </summary>
        public static Ped TargettablePed;
        /// <summary>
        /// A second copy of the drone model that follows Drone's position but takes the full pitch,
        /// roll and yaw, so that the camera and the muzzle offsets tilt while Drone itself stays
        /// level.
        /// </summary>
        public static Prop DroneRotational;
        /// <summary>
        /// Flipped only by ToggleDrone and cleared again when the exit scene finishes. While it is
        /// true, onTick runs the flight, HUD and weapon logic.
        /// </summary>
        public static bool UsingDrone = false;
        public static bool SetupGarages = false;
        public static ScriptSettings Config;
        public static float MaxAltitude = 200f;
        public static bool BoostActive = false;
        public static bool TranqActive = false;
        public static bool MachineGunActive = false;
        public static int HudScaleform;
        /// <summary>
        /// Game time in milliseconds before which the machine gun may not fire again; each shot
        /// sets it 200 ms ahead.
        /// </summary>
        public static int NextMachineGunFiretime = 0;
        public static bool LookingAtAServer = false;
        /// <summary>
        /// -1 means no sound id is held. The drone tick fetches an id when it sees -1, and the
        /// teardown paths release the id and reset it to -1.
        /// </summary>
        public static int DroneFxAudio = -1;
        public static bool DroneHitByAiBullets = false;
        /// <summary>
        /// Control index that starts the drone. It is overwritten from the ini when that file has a
        /// value.
        /// </summary>
        public static int UseDroneKey = 182;
        /// <summary>
        /// -1 means no on-screen keyboard was seen recently; 0 means one is open or closed less
        /// than 5 seconds ago. The drone key is ignored while the value is 0.
        /// </summary>
        public static int InputBoxOpen = -1;
        public static Scaleform InstructionalButtons;

        /// <summary>
        /// Loads the ini before subscribing to Tick, so the first tick already uses the configured
        /// key.
        /// </summary>
        public FlyableDrone()
        {
            // The path is relative to the game's working folder, where the scripts folder lives.
            LoadIniFile("scripts\\GTAO_Nano_Drone.ini");
            Tick += onTick;
            Aborted += onShutdown;
        }

        /// <summary>
        /// Handle of the synchronized scene currently playing. A new one is created for each enter,
        /// use and exit clip, and each of those is placed at ScenePos/SceneRot.
        /// </summary>
        public static int UseDroneScene;
        public static Prop FakeDrone;
        public static Prop FakePhone;
        /// <summary>
        /// Captured once when the drone key is pressed: one metre below the player's position, and
        /// the player's heading as yaw. Every later scene reuses them, so the player keeps
        /// animating on the spot where the session started.
        /// </summary>
        public static Vector3 ScenePos;
        public static Vector3 SceneRot;
        public static bool PlayingExitDroneScene;
        public static bool PlayingEnterDroneScene;
        /// <summary>
        /// Game time at which InputBoxOpen falls back to -1. It is pushed 5 seconds ahead on every
        /// tick the keyboard is still being edited.
        /// </summary>
        public static int InputBoxOpenTime = -1;

        /// <summary>
        /// Any exception from loading or reading the file is swallowed, so a missing or broken ini
        /// leaves UseDroneKey at its default of 182.
        /// </summary>
        private void LoadIniFile(string iniName)
        {
            try
            {
                Config = ScriptSettings.Load(iniName);
                // The third argument is the fallback, which keeps the current value when the Drone
                // section or the key is absent.
                UseDroneKey = Config.GetValue<int>("Drone", "UseDroneKey", UseDroneKey);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the position it was given unchanged. Its only effect is on the static look
        /// offsets, and the flight tick later clamps the pitch to ±25.
        /// </summary>
        public static Vector3 ProcessNewPos(Vector3 CurrentPos)
        {
            // The mouse gets a larger multiplier than the stick: with Precision 1, a normalized
            // look input of 0.5 moves the angle by 4 degrees on mouse and by 1.75 degrees on
            // gamepad in one tick.
            if (Game.LastInputMethod == InputMethod.MouseAndKeyboard)
            {
                OffsetRotX -= (Game.GetControlValueNormalized(GTA.Control.LookUpDown)) * (Precision * 8);
                OffsetRotZ -= (Game.GetControlValueNormalized(GTA.Control.LookLeftRight)) * (Precision * 8);
            }
            else
            {
                OffsetRotX -= (Game.GetControlValueNormalized(GTA.Control.LookUpDown)) * (Precision * 3.5f);
                OffsetRotZ -= (Game.GetControlValueNormalized(GTA.Control.LookLeftRight)) * (Precision * 3.5f);
            }
            // Keeps pitch between -90 and 90 so the view cannot flip over; yaw is left to grow
            // without bound.
            if (OffsetRotX > 90f) OffsetRotX = 90f;
            else if (OffsetRotX < -90f) OffsetRotX = -90f;
            // The caller assigns the result to Cam.Position, and that value is replaced a few
            // lines later.
            return CurrentPos;
        }

        /// <summary>
        /// Blocks the calling script in 50 ms steps until the model is loaded, but only when the
        /// model exists in the game files and is valid. The request itself is given a 10-second
        /// timeout.
        /// </summary>
        public static Model RequestModel(PedHash Name)
        {
            Model model = new Model(Name);
            model.Request(10000);
            // The loading loop has no time limit of its own, so it keeps the script waiting until
            // the model finishes loading.
            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded)
                    Script.Wait(50);
                return model;
            }
            else
            {
                // For an unknown or invalid model the request is released and the Model is still
                // returned. Callers then receive an unloaded model.
                model.MarkAsNoLongerNeeded();
                return model;
            }
        }

        /// <summary>
        /// Same flow as the PedHash overload, with the model named by a string, as for the drone,
        /// phone and scene props.
        /// </summary>
        public static Model RequestModel(string Name)
        {
            Model model = new Model(Name);
            model.Request(10000);
            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded)
                    Script.Wait(50);
                return model;
            }
            else
            {
                model.MarkAsNoLongerNeeded();
                return model;
            }
        }

        /// <summary>
        /// Tears down a drone session: audio, timecycle, camera, the player's freeze, the invisible
        /// ped and both drone props. It then keeps this script paused for 3 seconds before it
        /// resets the screen effect. The fields still reference the deleted entities afterwards, so
        /// code that runs later checks UsingDrone rather than null.
        /// </summary>
        public static void DeleteDrone()
        {
            Function.Call(unchecked((Hash)(-9114364950456553926L)));
            Function.Call(unchecked((Hash)4509194413786734384L));
            Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            // This modifier stays on screen at full strength for the 3-second wait below, and is
            // then cleared.
            Function.Call(Hash.SET_TIMECYCLE_MODIFIER, "MissileOutOfRange");
            Function.Call(Hash.SET_TIMECYCLE_MODIFIER_STRENGTH, 1f);
            Function.Call(Hash.CLEAR_FOCUS);
            // DroneFxAudio may still be -1 here if no flight loop was ever started.
            Function.Call(Hash.STOP_SOUND, DroneFxAudio);
            Function.Call(Hash.RELEASE_SOUND_ID, DroneFxAudio);

            DroneFxAudio = -1;
            if (Function.Call<bool>(Hash.IS_AUDIO_SCENE_ACTIVE, "ULP5_Deal_Breaker_Drone_View_Scene"))
            {
                Function.Call(Hash.STOP_AUDIO_SCENE, "ULP5_Deal_Breaker_Drone_View_Scene");
            }
            
            // Turns off script-camera rendering so the gameplay camera takes over, and then
            // deletes the drone camera.
            if (Cam != null)
            {
                World.RenderingCamera = Cam;
                Function.Call(Hash.RENDER_SCRIPT_CAMS, 0, 0, 3000, 1, 0);
                Cam.IsActive = false;
                Cam.Delete();
            }
            // The drone tick freezes the player every frame, so the player has to be unfrozen
            // here.
            Game.Player.Character.IsPositionFrozen = false;
            if (TargettablePed != null)
            {
                TargettablePed.Delete();
            }
            if (Drone != null)
            {
                Drone.Delete();
            }
            if (DroneRotational != null)
            {
                DroneRotational.Delete();
            }
            // Wait pauses the whole script, so when this runs from onTick, no ticks happen for 3
            // seconds and the rest of that tick continues afterwards.
            Wait(3000);
            // Clears and pops the modifier stack, then sets "default". If an index is still
            // reported after that, it clears once more.
            Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            Function.Call(Hash.POP_TIMECYCLE_MODIFIER);
            Function.Call(Hash.SET_TIMECYCLE_MODIFIER, "default");
            if (Function.Call<int>(Hash.GET_TIMECYCLE_MODIFIER_INDEX) != -1)
            {
                Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            }
        }

        /// <summary>
        /// Builds a fresh drone at Position facing Rotation. It first runs the same teardown as
        /// DeleteDrone, so a call while entities still exist does not leave duplicates behind. It
        /// ends with a 3-second pause of the script while the transition effect shows.
        /// </summary>
        public static void CreateDrone(Vector3 Position, float Rotation)
        {
            Function.Call(unchecked((Hash)(-9114364950456553926L)));
            Function.Call(unchecked((Hash)4509194413786734384L));
            Function.Call(Hash.STOP_SOUND, DroneFxAudio);
            Function.Call(Hash.RELEASE_SOUND_ID, DroneFxAudio);
            DroneFxAudio = -1;

            // The out-of-range effect is on screen while the camera eases in; it is reset after
            // the Wait below.
            Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            Function.Call(Hash.SET_TIMECYCLE_MODIFIER, "MissileOutOfRange");
            Function.Call(Hash.SET_TIMECYCLE_MODIFIER_STRENGTH, 1f);
            if (Cam != null)
            {
                World.RenderingCamera = Cam;
                Function.Call(Hash.RENDER_SCRIPT_CAMS, 0, 0, 3000, 1, 0);
                Cam.IsActive = false;
                Cam.Delete();
            }
            Game.Player.Character.IsPositionFrozen = false;
            if (Drone != null)
            {
                Drone.Delete();
            }
            if (TargettablePed != null)
            {
                TargettablePed.Delete();
            }
            if (DroneRotational != null)
            {
                DroneRotational.Delete();
            }
            // Drone is the physical body that the flight code moves by velocity. It is made
            // invisible each tick, so only DroneRotational is seen.
            Drone = World.CreateProp(RequestModel("m24_2_prop_m42_drone_01a"), Position, false, false);
            // The ped sits 0.5 m above the drone. Being invisible, transparent and ignoring
            // events, it serves only as a damage target and as the owner of the shots.
            TargettablePed = World.CreatePed(RequestModel(unchecked((PedHash)0x9c9effd8)), Position, 0f);
            TargettablePed.AttachTo(Drone, new Vector3(0f, 0f, 0.5f));
            TargettablePed.IsVisible = false;
            TargettablePed.Opacity = 0;
            TargettablePed.BlockPermanentEvents = true;
            // The HP bar reads Health - 100 against a full value of 100, so this starting value of
            // 200 shows a full white bar.
            TargettablePed.Health = 200;
            // Created at the same spot. The flight tick disables its collision and keeps it from
            // colliding with Drone.
            DroneRotational = World.CreateProp(RequestModel("m24_2_prop_m42_drone_01a"), Position, false, false);
            Drone.AddBlip();
            Drone.AttachedBlip.Sprite = (BlipSprite)627;
            Drone.Heading = Rotation;
            // Starts at the gameplay camera's position, rotation and field of view. The drone tick
            // then moves it onto DroneRotational.
            Cam = World.CreateCamera(GameplayCamera.Position, GameplayCamera.Rotation, GameplayCamera.FieldOfView);
            Cam.IsActive = true;
            Cam.FarClip = 2000f;
            // Turns script-camera rendering on with a 3000 ms ease.
            Function.Call(Hash.RENDER_SCRIPT_CAMS, 1, 0, 3000, 1, 0);
            DroneScaleform = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE, "DRONE_CAM");

            // Polls the movie for up to 5000 ms of game time, and requests it again on every frame
            // it is still not loaded.
            int loadTimeout = Game.GameTime + 5000;
            while (!Function.Call<bool>(Hash.HAS_SCALEFORM_MOVIE_LOADED, DroneScaleform) && Game.GameTime < loadTimeout)
            {
                Wait(0);
                DroneScaleform = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE, "DRONE_CAM");
            }
            // If the movie is still missing after the timeout, a notification is shown and the
            // handle is kept anyway. The drone tick draws the HUD only on ticks where
            // HAS_SCALEFORM_MOVIE_LOADED reports it loaded.
            if (!Function.Call<bool>(Hash.HAS_SCALEFORM_MOVIE_LOADED, DroneScaleform)) 
            {
                GTA.UI.Notification.Show("Could Not load DRONE_CAM");
            }
            // Keeps the out-of-range effect on screen for 3 more seconds before the modifier reset
            // below.
            Wait(3000);

            Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            Function.Call(Hash.POP_TIMECYCLE_MODIFIER);
            Function.Call(Hash.SET_TIMECYCLE_MODIFIER, "default");
            if (Function.Call<int>(Hash.GET_TIMECYCLE_MODIFIER_INDEX) != -1)
            {
                Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            }
            // Every scaleform helper sends its method call to HudScaleform, so it has to hold the
            // DRONE_CAM handle before any HUD update.
            HudScaleform = DroneScaleform;
        }

        /// <summary>
        /// Each helper below sends one method call to HudScaleform: it begins the method, adds
        /// parameters, and ends it. The begin and end pair must stay balanced, or later calls go to
        /// the wrong method.
        /// </summary>
        void SetHeading(int heading)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_HEADING");
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, heading);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        void SetActiveZoom(int zoomLevel)
        {
            SetZoom(zoomLevel);
        }

        void SetZoom(int zoomLevel)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_ZOOM");
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, zoomLevel);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        void SetZoomLabel(int index, string label)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_ZOOM_LABEL");
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, index);
            AddScaleformString(label);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        /// <summary>
        /// Adds a text-label parameter to the scaleform method that is currently open. It is valid
        /// only between BEGIN_SCALEFORM_MOVIE_METHOD and END_SCALEFORM_MOVIE_METHOD.
        /// </summary>
        void AddScaleformString(string text)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, text);
            Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
        }

        /// <summary>
        /// Generic one-boolean scaleform call, used with the name of each SET_..._IS_VISIBLE
        /// method.
        /// </summary>
        void SetMeterVisibility(string method, bool visible)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, method);
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_BOOL, visible);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        /// <summary>
        /// Mode 0 draws nothing. Modes 1–3 map to zoom slots 0, 2 and 4, which are the slots that
        /// RefreshDroneHud gives labels; slots 1 and 3 get empty labels.
        /// </summary>
        void UpdateDroneHud(int zoomMode, Camera camera)
        {
            int zoomLevel = 0;
            // Reads the camera rotation in rotation order 2 and shifts the yaw by 180 degrees. For
            // example, a camera yaw of 90 gives a heading of -90, which RefreshDroneHud rounds and
            // sends to the HUD.
            float heading = Function.Call<Vector3>(Hash.GET_CAM_ROT, camera, 2).Z - 180f;
            switch (zoomMode)
            {
                case 0:
                    return;
                case 1:
                    zoomLevel = 0;
                    break;
                case 2:
                    zoomLevel = 2;
                    break;
                case 3:
                    zoomLevel = 4;
                    break;
            }
            RefreshDroneHud(zoomLevel, heading);
        }

        /// <summary>
        /// Called every tick while the movie is loaded. It restarts the drone-view audio scene if
        /// needed and resends every visibility flag, zoom label, meter value and the heading, so
        /// the HUD always mirrors the current static fields.
        /// </summary>
        public void RefreshDroneHud(int zoomLevel, float heading)
        {
            // Checking the scene first keeps it from being started again while it is already
            // running.
            if (!Function.Call<bool>(Hash.IS_AUDIO_SCENE_ACTIVE, "ULP5_Deal_Breaker_Drone_View_Scene"))
            {
                Function.Call(Hash.START_AUDIO_SCENE, "ULP5_Deal_Breaker_Drone_View_Scene");
            }
            SetMeterVisibility("SET_DETONATE_METER_IS_VISIBLE", false);
            SetMeterVisibility("SET_SHOCK_METER_IS_VISIBLE", false);
            SetMeterVisibility("SET_EMP_METER_IS_VISIBLE", false);
            SetMeterVisibility("SET_RETICLE_IS_VISIBLE", true);
            SetMeterVisibility("SET_HEADING_METER_IS_VISIBLE", true);
            SetMeterVisibility("SET_ZOOM_METER_IS_VISIBLE", true);
            SetMeterVisibility("SET_BOOST_METER_IS_VISIBLE", true);
            SetMeterVisibility("SET_TRANQUILIZE_METER_IS_VISIBLE", true);
            SetMeterVisibility("SET_CANNON_METER_IS_VISIBLE", true);
            SetMeterVisibility("SET_MISSILE_METER_IS_VISIBLE", false);
            SetMeterVisibility("SET_BOTTOM_LEFT_CORNER_IS_VISIBLE", false);
            SetMeterVisibility("SET_SOUND_WAVE_IS_VISIBLE", false);
            SetMeterVisibility("SET_INFO_LIST_IS_VISIBLE", false);
            // Zoom slots 0, 2 and 4 carry labels and slots 1 and 3 carry empty strings, matching
            // the levels that UpdateDroneHud maps to.
            SetZoomLabel(0, "DRONE_ZOOM_1");
            SetZoomLabel(1, "");
            SetZoomLabel(2, "DRONE_ZOOM_2");
            SetZoomLabel(3, "");
            SetZoomLabel(4, "DRONE_ZOOM_3");
            SetCannonPercentage(MachineGunPerc);
            SetBoostPercentage(BoostPerc);
            SetTranquilizePercentage(TranqPerc);
            // SetActiveZoom passes the level straight to SetZoom.
            SetActiveZoom(zoomLevel);
            SetCannonName("WT_V_PLRBUL");
            
            // The ROUND native turns the float heading into the int that SET_HEADING takes; for
            // example, -89.6 becomes -90.
            SetHeading(Function.Call<int>(Hash.ROUND, heading));
        }

        void SetBoostPercentage(int percentage)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_BOOST_PERCENTAGE");
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, percentage);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        void SetTranquilizePercentage(int percentage)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_TRANQUILIZE_PERCENTAGE");
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, percentage);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        void SetShockPercentage(int percentage)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_SHOCK_PERCENTAGE");
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, percentage);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        void SetCannonName(string name)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_CANNON_NAME");
            AddScaleformString(name);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        /// <summary>
        /// Fills the CANNON_AMMO text label with two integer components, current and maximum,
        /// inside a single SET_CANNON_LABEL call.
        /// </summary>
        void SetCannonLabel(int ammo, int maxAmmo)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_CANNON_LABEL");
            Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "CANNON_AMMO");
            Function.Call(Hash.ADD_TEXT_COMPONENT_INTEGER, ammo);
            Function.Call(Hash.ADD_TEXT_COMPONENT_INTEGER, maxAmmo);
            Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        /// <summary>
        /// Sends the value as a float parameter. Callers pass the int MachineGunPerc, which
        /// converts implicitly.
        /// </summary>
        void SetCannonPercentage(float percentage)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, HudScaleform, "SET_CANNON_PERCENTAGE");
            Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_FLOAT, percentage);
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        #region Helpers
        /// <summary>
        /// Only one branch runs per call, because UsingDrone is flipped after both checks. From
        /// false it creates and then sets true; from true it deletes and then sets false. Both
        /// paths pause the script for 3 seconds inside the called method.
        /// </summary>
        public static void ToggleDrone(Vector3 Position, float Rotation)
        {
            if (!UsingDrone)
            {
                CreateDrone(Position, Rotation);
            }
            if (UsingDrone)
            {
                DeleteDrone();
            }
            UsingDrone = !UsingDrone;
        }

        /// <summary>
        /// Compares the squared distance with the squared radius, so no square root is taken. For
        /// example, Radius 3 gives 9, and a squared distance of 6.25 returns true for "&lt;=" and
        /// "&lt;" and false for "&gt;=" and "&gt;". Any Sign other than these four returns false.
        /// </summary>
        public static bool GetDistance_VDIST2(Vector3 From, Vector3 To, string Sign, float Radius)
        {
            bool retbool = false;
            float radiusSquared = Radius * Radius;
            float distanceSquared = Function.Call<float>(Hash.VDIST2, From.X, From.Y, From.Z, To.X, To.Y, To.Z);

            if (Sign.Equals("<="))
            {
                if (distanceSquared <= radiusSquared)
                {
                    retbool = true;
                }
            }

            if (Sign.Equals("<"))
            {
                if (distanceSquared < radiusSquared)
                {
                    retbool = true;
                }
            }

            if (Sign.Equals(">="))
            {
                if (distanceSquared >= radiusSquared)
                {
                    retbool = true;
                }
            }

            if (Sign.Equals(">"))
            {
                if (distanceSquared > radiusSquared)
                {
                    retbool = true;
                }
            }
            return retbool;
        }

        public static void ShowProgressBarTimeLeft_ColorWhitetoRed(string Text, float StartTime, float TimeLeft, bool LongText)
        {
            // Works out to TimeLeft / StartTime, clamped to 0..1. With StartTime 100 and TimeLeft
            // 50 the bar is half full.
            float Alpha = (1.0f - ((StartTime - TimeLeft) / StartTime));

            if (Alpha < 0f)
            {
                Alpha = 0f;
            }

            if (Alpha > 1f)
            {
                Alpha = 1f;
            }

            // Green and blue fall together with the fill while red stays at 255. A full bar is
            // white, and at 0.5 both channels are 127, shading toward red as the value drops.
            int Green = (int)(255 * Alpha);

            if (Green < 0)
            {
                Green = 0;
            }

            int Blue = (int)(255 * Alpha);

            if (Blue < 0)
            {
                Blue = 0;
            }

            // LongText selects the other drawing routine of the UI class; the colour and fill
            // arguments are the same.
            if (!LongText)
            {
                UI.DrawProgressBar(Text, Alpha, 255, Green, Blue, 255);
            }
            else
            {
                UI.DrawProgressBar_longText(Text, Alpha, 255, Green, Blue, 255);
            }
        }

        /// <summary>
        /// Thin wrappers over the task-sequence natives. Open and clear take a pointer to the
        /// sequence id, while close and perform take the id by value.
        /// </summary>
        public static unsafe void OpenSequenceTask(int* taskID)
        {
            Function.Call(Hash.OPEN_SEQUENCE_TASK, taskID);
        }

        /// <summary>
        /// Two overloads that differ only in taking a Ped or a raw ped handle; speed defaults to
        /// 0.75.
        /// </summary>
        public static void TaskPedSlideToCoord(Ped ped, Vector3 pos, float heading, float speed = 0.75f)
        {
            Function.Call(Hash.TASK_PED_SLIDE_TO_COORD, ped, pos.X, pos.Y, pos.Z, heading, speed);
        }

        public static void TaskPedSlideToCoord(int ped, Vector3 pos, float heading, float speed = 0.75f)
        {
            Function.Call(Hash.TASK_PED_SLIDE_TO_COORD, ped, pos.X, pos.Y, pos.Z, heading, speed);
        }

        public static void CloseSequenceTask(int taskID)
        {
            Function.Call(Hash.CLOSE_SEQUENCE_TASK, taskID);
        }

        public static unsafe void ClearSequenceTask(int* taskID)
        {
            Function.Call(Hash.CLEAR_SEQUENCE_TASK, taskID);
        }

        public static void TaskPerformSequence(Ped ped, int taskID)
        {
            Function.Call(Hash.TASK_PERFORM_SEQUENCE, ped, taskID);
        }

        /// <summary>
        /// Requests the dictionary and yields every frame until it is loaded, then returns the
        /// name, so it can be used inline as an argument. Once the dictionary is loaded, a call
        /// only checks it and returns.
        /// </summary>
        public static string LoadDict(string dict)
        {
            while (!Function.Call<bool>(Hash.HAS_ANIM_DICT_LOADED, dict))
            {
                Function.Call(Hash.REQUEST_ANIM_DICT, dict);
                Script.Yield();
            }
            return dict;
        }

        #endregion

        /// <summary>
        /// The order in each tick is: keyboard tracking, entry on key press, handover from enter to
        /// flight, completion of the exit scene, then the flight logic while UsingDrone is set. The
        /// scene flags make sure only one of the entry, enter-finish and exit stages acts at a
        /// time.
        /// </summary>
        public void onTick(object sender, EventArgs e)
        {
            // UPDATE_ONSCREEN_KEYBOARD returns 0 while a keyboard is being edited. Each such tick
            // marks the box as open and pushes the expiry 5 seconds ahead.
            if (Function.Call<int>(Hash.UPDATE_ONSCREEN_KEYBOARD) == 0)
            {
                InputBoxOpenTime = Game.GameTime + 5000;
                InputBoxOpen = 0;
            }

            // The box stays marked open for 5 seconds after the last edit frame, so the key that
            // closes the keyboard does not also launch the drone.
            if (InputBoxOpen == 0)
            {
                if (Game.GameTime >= InputBoxOpenTime)
                {
                    InputBoxOpen = -1;
                    InputBoxOpenTime = -1;
                }
            }

            // Entry is possible only with no session and no scene playing, and only with mouse and
            // keyboard as the last input method.
            if (!UsingDrone && !PlayingExitDroneScene && !PlayingEnterDroneScene)
            {
                if (Game.LastInputMethod == InputMethod.MouseAndKeyboard)
                {
                    // The player must be on foot, out of water, not in combat, not in a cutscene,
                    // not climbing, and without a recent on-screen keyboard.
                    if (Game.Player.Character.CurrentVehicle == null && !Game.Player.Character.IsSwimming && !Game.Player.Character.IsSwimmingUnderWater && !Game.Player.Character.IsInCombat && !Game.IsCutsceneActive && !Game.Player.IsClimbing && InputBoxOpen == -1)
                    {
                        if (Game.IsControlJustPressed((GTA.Control)UseDroneKey))
                        {
                            // Holsters the weapon and replaces any earlier phone and drone props
                            // before the scene is built.
                            Game.Player.Character.Weapons.Select(WeaponHash.Unarmed);
                            if (FakeDrone != null)
                                FakeDrone.Delete();
                            if (FakePhone != null)
                                FakePhone.Delete();

                            // Both props spawn at the player; the synchronized scene then places
                            // them through the "enter_phone" and "enter_drone" clips.
                            FakePhone = World.CreateProp(RequestModel("ch_prop_ch_phone_ing_02a"), Game.Player.Character.Position, false, false);
                            FakeDrone = World.CreateProp(RequestModel("ba_prop_battle_drone_quad"), Game.Player.Character.Position, false, false);


                            string dict = "anim_heist@hs3f@ig4_drone@male@";
                            LoadDict(dict);
                            // Dropping the origin by one metre places the scene at the player's
                            // feet rather than at the body's centre.
                            ScenePos = Game.Player.Character.Position - new Vector3(0f, 0f, 1f);
                            SceneRot = new Vector3(0f, 0f, Game.Player.Character.Heading);
                            // Player, fake drone and phone are all bound to this one scene, so
                            // their clips stay in sync.
                            UseDroneScene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, ScenePos.X, ScenePos.Y, ScenePos.Z, 0.0, 0.0, SceneRot.Z, 2);
                            Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, UseDroneScene, LoadDict(dict), "enter", 16f, -16f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, Game.Player.Character, UseDroneScene, "enter", LoadDict(dict), 16f, -16f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, FakeDrone, UseDroneScene, "enter_drone", LoadDict(dict), 16f, -16f, 0, 1148846080);
                            Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, FakePhone, UseDroneScene, "enter_phone", LoadDict(dict), 16f, -16f, 0, 1148846080);
                            PlayingEnterDroneScene = true;
                        }
                    }
                }
            }

            if (PlayingEnterDroneScene)
            {
                // The phase is read as an int and compared with a fixed constant. Once it is no
                // longer below that constant, the enter clip counts as finished and this branch
                // moves on to the flight stage.
                if (!(Function.Call<int>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, UseDroneScene) < 1065353216))
                {
                    PlayingEnterDroneScene = false;

                    string dict = "anim_heist@hs3f@ig4_drone@male@";
                    LoadDict(dict);

                    // Starts the "use_01" clip at the same scene origin before the real drone
                    // spawns, so the player stands with the phone throughout the 3-second
                    // CreateDrone pause.
                    UseDroneScene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, ScenePos.X, ScenePos.Y, ScenePos.Z, 0.0, 0.0, SceneRot.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, UseDroneScene, LoadDict(dict), "use_01", 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, Game.Player.Character, UseDroneScene, "use_01", LoadDict(dict), 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, FakeDrone, UseDroneScene, "use_01_drone", LoadDict(dict), 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, FakePhone, UseDroneScene, "use_01_phone", LoadDict(dict), 16f, -16f, 0, 1148846080);

                    // Spawns the real drone one metre in front of the player, facing the player's
                    // heading.
                    ToggleDrone(Game.Player.Character.GetOffsetPosition(new Vector3(0f, 1f, 0f)), Game.Player.Character.Heading);
                }
            }

            if (PlayingExitDroneScene)
            {
                // During the exit scene the fake drone stays hidden; the phone alone is shown.
                if (FakeDrone != null)
                {
                    FakeDrone.IsVisible = false;
                }
                // When the exit clip finishes, every flag is reset, the props are deleted and the
                // player is unfrozen. That makes the entry check available again on the next tick.
                if (!(Function.Call<int>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, UseDroneScene) < 1065353216))
                {
                    PlayingEnterDroneScene = false;
                    PlayingExitDroneScene = false;
                    UsingDrone = false;
                    if (FakeDrone != null)
                        FakeDrone.Delete();
                    if (FakePhone != null)
                        FakePhone.Delete();

                    // Undoes the per-tick freeze from the flight block and clears the
                    // synchronized-scene task from the player.
                    Game.Player.Character.IsPositionFrozen = false;
                    Game.Player.Character.Task.ClearAllImmediately();
                }
            }

            // The scene drone prop is shown only while no real drone exists and no exit scene
            // plays, so the two never appear together.
            if (FakeDrone != null)
            {
                FakeDrone.IsVisible = !UsingDrone && !PlayingExitDroneScene;
            }
            if (UsingDrone)
            {
                // Each time the current use clip finishes, a new scene starts with a random
                // variant, so the player keeps animating for as long as the drone flies.
                if (!(Function.Call<int>(Hash.GET_SYNCHRONIZED_SCENE_PHASE, UseDroneScene) < 1065353216))
                {
                    // With a roll from 0 to 99, values 0–32 give variant 1, values 33–65 give
                    // variant 2 (33 passes both of the first two checks, and the later one wins),
                    // and values 66–99 give variant 3.
                    int roll = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                    int useNumber = 1;
                    // Only this check and the next two decide useNumber; its initial value of 1 is
                    // always replaced.
                    if (!(roll > 33))
                    {
                        useNumber = 1;
                    }
                    if (!(roll < 33))
                    {
                        useNumber = 2;
                    }
                    if (!(roll < 66))
                    {
                        useNumber = 3;
                    }

                    PlayingEnterDroneScene = false;
                    string dict = "anim_heist@hs3f@ig4_drone@male@";
                    LoadDict(dict);

                    UseDroneScene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, ScenePos.X, ScenePos.Y, ScenePos.Z, 0.0, 0.0, SceneRot.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, UseDroneScene, LoadDict(dict), "use_0" + useNumber, 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, Game.Player.Character, UseDroneScene, "use_0" + useNumber, LoadDict(dict), 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, FakeDrone, UseDroneScene, "use_0" + useNumber + "_drone", LoadDict(dict), 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, FakePhone, UseDroneScene, "use_0" + useNumber + "_phone", LoadDict(dict), 16f, -16f, 0, 1148846080);
                }
                if (TargettablePed != null)
                {
                    // Shows Health - 100 out of 100. At 200 health the bar is full, at 150 it is
                    // half, and at 100 or below it is empty.
                    ShowProgressBarTimeLeft_ColorWhitetoRed("Drone HP ", 100f, TargettablePed.Health - 100, false);
                }
                if (Cam != null)
                {
                    // RenderQue appears to be a vertical offset inside the UI class. It is reset
                    // to zero here before the instructional buttons use it.
                    UI.RenderQue = 0.0f;
                    // Centres world streaming on the camera rather than on the frozen player, so
                    // the area around the drone stays loaded.
                    Function.Call(Hash.SET_FOCUS_POS_AND_VEL, Cam.Position.X, Cam.Position.Y, Cam.Position.Z, 0f, 0f, 0f);
                    // The instructional-button movie is requested once and refilled each tick. Slot
                    // 2 is never filled, and the keyboard and gamepad lists differ only in the
                    // Turn, Move and Move Down controls.
                    if (InstructionalButtons == null)
                        InstructionalButtons = new Scaleform("instructional_buttons");
                    Scaleform scaleform = InstructionalButtons;
                    scaleform.CallFunction("CLEAR_ALL");
                    scaleform.CallFunction("TOGGLE_MOUSE_BUTTONS", 0);
                    scaleform.CallFunction("CREATE_CONTAINER");
                    
                    if (Game.LastInputMethod == InputMethod.MouseAndKeyboard)
                    {
                        // Each slot shows a label and the button string for a control. The button
                        // string is fetched every tick, so it follows input device changes.
                        scaleform.CallFunction("SET_DATA_SLOT", 0, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Sprint, 0), "Turn");
                        scaleform.CallFunction("SET_DATA_SLOT", 1, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, 20, 0), "Move");
                        scaleform.CallFunction("SET_DATA_SLOT", 3, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.VehicleHandbrake, 0), "Boost");
                        scaleform.CallFunction("SET_DATA_SLOT", 4, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Sprint, 0), "Move Up");
                        scaleform.CallFunction("SET_DATA_SLOT", 5, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Duck, 0), "Move Down");
                        scaleform.CallFunction("SET_DATA_SLOT", 6, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Attack, 0), "Shock");
                        scaleform.CallFunction("SET_DATA_SLOT", 7, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Aim, 0), "Machine Gun");
                        scaleform.CallFunction("SET_DATA_SLOT", 8, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Reload, 0), "Exit");
                    }

                    if (Game.LastInputMethod == InputMethod.GamePad)
                    {
                        scaleform.CallFunction("SET_DATA_SLOT", 0, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, 210, 0), "Turn");
                        scaleform.CallFunction("SET_DATA_SLOT", 1, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Duck, 0), "Move");
                        scaleform.CallFunction("SET_DATA_SLOT", 3, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.VehicleHandbrake, 0), "Boost");
                        scaleform.CallFunction("SET_DATA_SLOT", 4, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Sprint, 0), "Move Up");
                        scaleform.CallFunction("SET_DATA_SLOT", 5, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.PhoneExtraOption, 0), "Move Down");
                        scaleform.CallFunction("SET_DATA_SLOT", 6, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Attack, 0), "Shock");
                        scaleform.CallFunction("SET_DATA_SLOT", 7, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Aim, 0), "Machine Gun");
                        scaleform.CallFunction("SET_DATA_SLOT", 8, Function.Call<string>(Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING, 0, (int)GTA.Control.Reload, 0), "Exit");
                    }
                    scaleform.CallFunction("DRAW_INSTRUCTIONAL_BUTTONS", -1);
                    // Puts the button bar near the bottom right of the screen, raised by
                    // RenderQue.
                    scaleform.CallFunction("OVERRIDE_POSITION", 0.925f, 0.952f - UI.RenderQue, false);
                    scaleform.Render2D();
                }
                // Set every tick while flying, before the drone sound banks below are used.
                Function.Call(Hash.SET_AUDIO_FLAG, "LoadMPData", true);
                Vector3 StartCoords = Drone.Position;
                Vector3 EndCoords = Drone.Position;
                float Radius = 0.9f;
                // A capsule whose start and end are both the drone's position is a sphere of
                // radius 0.9 around it. The drone itself is excluded, so only nearby geometry and
                // entities can hit.
                var shapeTest = ShapeTest.StartTestCapsule(StartCoords, EndCoords, Radius, GTA.IntersectFlags.Everything, Drone, ShapeTestOptions.Default);
                ShapeTestResult shapetestResult = new ShapeTestResult();

                // If the request fails, the result stays as constructed and the marker is not
                // drawn.
                if (!shapeTest.IsRequestFailed)
                {
                    shapeTest.GetResult(out shapetestResult);
                }

                if (shapetestResult.DidHit)
                {
                    World.DrawMarker(MarkerType.DebugSphere, shapetestResult.HitPosition, Vector3.Zero, Vector3.Zero, new Vector3(0.1f, 0.1f, 0.1f), Color.FromArgb(235, 52, 216));
                }

                // The rotational prop is only visual, so its collision is turned off and both
                // props are made invulnerable every tick.
                DroneRotational.IsCollisionEnabled = false;
                DroneRotational.IsCollisionProof = false;
                DroneRotational.IsRecordingCollisions = false;
                Drone.IsInvincible = true;
                DroneRotational.IsInvincible = true;
                // Called every tick with the drone's current X and Y; the last call takes its
                // heading.
                Function.Call(unchecked((Hash)(-6811829690667070187L)), Drone.Position.X, Drone.Position.Y);
                Function.Call(unchecked((Hash)8638710128135168463L), Drone.Position.X, Drone.Position.Y);
                Function.Call(unchecked((Hash)1331350670911596351L), Drone.Position.X, Drone.Position.Y);
                Function.Call(unchecked((Hash)2999307995311693915L), Drone.Rotation.Z);
                // Turns the blip on the map to follow the drone's yaw, truncated to whole degrees.
                if (Drone.AttachedBlip != null)
                {
                    Drone.AttachedBlip.Rotation = (int)Drone.Rotation.Z;
                }

                // Disabling collision in both directions stops the overlapping props from pushing
                // each other.
                Function.Call(Hash.SET_ENTITY_NO_COLLISION_ENTITY, Drone, DroneRotational, true);
                Function.Call(Hash.SET_ENTITY_NO_COLLISION_ENTITY, DroneRotational, Drone, true);

                // The looping flight sound is attached to the drone once per session, and started
                // again on the same id whenever the game reports it finished.
                if (DroneFxAudio == -1)
                {
                    DroneFxAudio = Function.Call<int>(Hash.GET_SOUND_ID);
                    Function.Call(Hash.PLAY_SOUND_FROM_ENTITY, DroneFxAudio, "Flight_loop", Drone, "GTAO_Drone_Sounds", true, 9999);
                }
                if (Function.Call<bool>(Hash.HAS_SOUND_FINISHED, DroneFxAudio))
                {
                    Function.Call(Hash.PLAY_SOUND_FROM_ENTITY, DroneFxAudio, "Flight_loop", Drone, "GTAO_Drone_Sounds", true, 9999);
                }

                // Plays a one-off bump sound at the drone on every tick in which it touches a
                // building.
                if (Drone.HasCollidedWithBuildingOrAnimatedBuilding)
                {
                    Function.Call(Hash.PLAY_SOUND_FROM_COORD, -1, "Bump", Drone.Position.X, Drone.Position.Y, Drone.Position.Z, "GTAO_Drone_Sounds", true, 50, false);
                }

                // HudScaleform is reloaded from DroneScaleform before the HUD calls, because every
                // scaleform helper method uses it as its movie handle.
                if (Function.Call<bool>(Hash.HAS_SCALEFORM_MOVIE_LOADED, DroneScaleform))
                {
                    HudScaleform = DroneScaleform;
                    UpdateDroneHud(1, Cam);
                    Function.Call(Hash.SET_SCRIPT_GFX_DRAW_ORDER, 1);
                    Function.Call(Hash.DRAW_SCALEFORM_MOVIE_FULLSCREEN, DroneScaleform, 255, 255, 255, 0, 0);
                }

                // The tranquilizer drains by 3 per tick while active and turns off at zero or
                // below, then refills by 1 per tick. From 100 it is active for 34 ticks and ends
                // at -2, so it needs 102 ticks to be full again.
                if (TranqActive)
                {
                    if (TranqPerc > 0)
                    {
                        TranqPerc -= 3;
                    }
                    if (!(TranqPerc > 0))
                    {
                        TranqActive = false;
                    }
                }
                else
                {
                    if (TranqPerc < 100)
                    {
                        TranqPerc++;
                    }
                }

                // Boost follows the same drain and refill pattern, and also switches CurrentSpeed
                // between 0.35 and 0.15.
                if (BoostActive)
                {
                    CurrentSpeed = 0.35f;
                    if (BoostPerc > 0)
                    {
                        BoostPerc -= 3;
                    }
                    if (!(BoostPerc > 0))
                    {
                        BoostActive = false;
                    }
                }
                else
                {
                    CurrentSpeed = 0.15f;
                    if (BoostPerc < 100)
                    {
                        BoostPerc++;
                    }
                }

                // Here the active flag means the gun is empty. It refills by 1 per tick until it
                // reaches 100, and only then clears the flag.
                if (MachineGunActive)
                {
                    if (MachineGunPerc < 100)
                    {
                        MachineGunPerc++;
                    }
                    if (!(MachineGunPerc < 100))
                    {
                        MachineGunActive = false;
                    }
                }

                // If the drone ends up below ground level, it is raised by 0.05 m per tick until
                // it is clear.
                if (Drone.HeightAboveGround < 0f)
                {
                    Drone.Position += new Vector3(0f, 0f, 0.05f);
                }

                // With no forward or back input, the pitch tilt eases back by 0.65 degrees per
                // tick until it lies within ±0.25. For example, a tilt of 15 stops at 0.05 after
                // 23 ticks.
                if (!Game.IsControlPressed(GTA.Control.MoveUpOnly) && !Game.IsControlPressed(GTA.Control.MoveDownOnly))
                {
                    if (DroneRotational.Rotation.X > 0.25)
                    {
                        DroneRotational.Rotation -= new Vector3(0.65f, 0f, 0f);
                    }

                    if (DroneRotational.Rotation.X < -0.25)
                    {
                        DroneRotational.Rotation += new Vector3(0.65f, 0f, 0f);
                    }
                }

                // Same easing on the roll axis when no left or right input is held.
                if (!Game.IsControlPressed(GTA.Control.MoveLeftOnly) && !Game.IsControlPressed(GTA.Control.MoveRightOnly))
                {
                    if (DroneRotational.Rotation.Y > 0.25)
                    {
                        DroneRotational.Rotation -= new Vector3(0f, 0.65f, 0f);
                    }

                    if (DroneRotational.Rotation.Y < -0.25)
                    {
                        DroneRotational.Rotation += new Vector3(0f, 0.65f, 0f);
                    }
                }

                // With no movement, boost, climb or descend control held, the drone is frozen in
                // place, which makes it hover.
                if (!Game.IsControlPressed(GTA.Control.MoveUpOnly) && !Game.IsControlPressed(GTA.Control.MoveDownOnly) && !Game.IsControlPressed(GTA.Control.MoveLeftOnly) && !Game.IsControlPressed(GTA.Control.MoveRightOnly) && !Game.IsControlPressed(GTA.Control.VehicleHandbrake) && !Game.IsControlPressed(GTA.Control.Sprint) && !Game.IsControlPressed(GTA.Control.Duck) && !Game.IsControlPressed(GTA.Control.PhoneExtraOption))
                {
                    Drone.IsPositionFrozen = true;
                }

                else
                {
                    // Any movement input unfreezes the drone and sets physics parameters and zero
                    // damping on all six axes, so it keeps the velocity set below without slowing
                    // down.
                    Function.Call(Hash.SET_OBJECT_PHYSICS_PARAMS, Drone, 3f, 3f, 0f, 0f, 0f, 0f, 0f, 0f, -1082130432, -1082130432, -1082130432);
                    Function.Call(Hash.SET_DAMPING, Drone, 0, 0f);
                    Function.Call(Hash.SET_DAMPING, Drone, 1, 0f);
                    Function.Call(Hash.SET_DAMPING, Drone, 2, 0f);
                    Function.Call(Hash.SET_DAMPING, Drone, 3, 0f);
                    Function.Call(Hash.SET_DAMPING, Drone, 4, 0f);
                    Function.Call(Hash.SET_DAMPING, Drone, 5, 0f);
                    Drone.IsPositionFrozen = false;
                }

                // Offset(0,1,0) minus position is the drone's forward unit vector. Because Drone
                // is kept level, this gives horizontal flight at 15 m/s, or 30 m/s while boosting.
                // Boost alone moves the drone forward even without the forward key.
                if (Game.IsControlPressed(GTA.Control.MoveUpOnly) || BoostActive)
                {
                    Vector3 diffPos = Drone.Position - Drone.GetOffsetPosition(new Vector3(0f, 1f, 0f));
                    float constantSpeed = 15f;
                    if (BoostActive)
                    {
                        constantSpeed = 30f;
                    }

                    // Each movement block replaces Velocity outright, so when several controls are
                    // held, the last matching block in this order decides the motion. Holding
                    // forward and Sprint together, for example, moves the drone straight up at 5
                    // m/s.
                    Drone.Velocity = new Vector3(-diffPos.X * constantSpeed, -diffPos.Y * constantSpeed, -diffPos.Z * constantSpeed);
                    if (DroneRotational.Rotation.X < 15f)
                    {
                        DroneRotational.Rotation += new Vector3(0.65f, 0f, 0f);
                    }
                }

                // Backward flight at 15 m/s, tilting the pitch toward -15.
                if (Game.IsControlPressed(GTA.Control.MoveDownOnly))
                {
                    if (DroneRotational.Rotation.X > -15f)
                    {
                        DroneRotational.Rotation -= new Vector3(0.65f, 0f, 0f);
                    }
                    Vector3 diffPos = Drone.Position - Drone.GetOffsetPosition(new Vector3(0f, -1f, 0f));
                    float constantSpeed = 15f;
                    Drone.Velocity = new Vector3(-diffPos.X * constantSpeed, -diffPos.Y * constantSpeed, -diffPos.Z * constantSpeed);
                }

                // Left and right strafe at 15 m/s with a roll of up to ±15 degrees. Right is
                // checked after left, so it wins when both are held.
                if (Game.IsControlPressed(GTA.Control.MoveLeftOnly))
                {
                    if (DroneRotational.Rotation.Y > -15f)
                    {
                        DroneRotational.Rotation -= new Vector3(0f, 0.65f, 0f);
                    }
                    Vector3 diffPos = Drone.Position - Drone.GetOffsetPosition(new Vector3(-1f, 0f, 0f));
                    float constantSpeed = 15f;
                    Drone.Velocity = new Vector3(-diffPos.X * constantSpeed, -diffPos.Y * constantSpeed, -diffPos.Z * constantSpeed);
                }

                if (Game.IsControlPressed(GTA.Control.MoveRightOnly))
                {
                    if (DroneRotational.Rotation.Y < 15f)
                    {
                        DroneRotational.Rotation += new Vector3(0f, 0.65f, 0f);
                    }
                    Vector3 diffPos = Drone.Position - Drone.GetOffsetPosition(new Vector3(1f, 0f, 0f));
                    float constantSpeed = 15f;
                    Drone.Velocity = new Vector3(-diffPos.X * constantSpeed, -diffPos.Y * constantSpeed, -diffPos.Z * constantSpeed);
                }

                // Boost can start only from a full meter and when not already active, so one
                // charge gives one burst.
                if (Game.IsControlPressed(GTA.Control.VehicleHandbrake))
                {
                    if (!BoostActive)
                    {
                        if (BoostPerc >= 100)
                        {
                            BoostActive = true;
                        }
                    }
                }

                // Climbs at 5 m/s only while the drone's world Z is below MaxAltitude. This is
                // absolute height, not height above ground.
                if (Game.IsControlPressed(GTA.Control.Sprint))
                {
                    if (Drone.Position.Z < MaxAltitude)
                    {
                        Vector3 diffPos = Drone.Position - Drone.GetOffsetPosition(new Vector3(0f, 0f, 1f));
                        float constantSpeed = 5f;
                        Drone.Velocity = new Vector3(-diffPos.X * constantSpeed, -diffPos.Y * constantSpeed, -diffPos.Z * constantSpeed);
                    }
                }

                // Descending uses Duck on mouse and keyboard and PhoneExtraOption on gamepad. It
                // stops once the drone is less than 0.25 m above the ground.
                if (Game.LastInputMethod == InputMethod.MouseAndKeyboard)
                {
                    if (Game.IsControlPressed(GTA.Control.Duck))
                    {
                        if (Drone.HeightAboveGround >= 0.25f)
                        {
                            Vector3 diffPos = Drone.Position - Drone.GetOffsetPosition(new Vector3(0f, 0f, -1f));
                            float constantSpeed = 5f;
                            Drone.Velocity = new Vector3(-diffPos.X * constantSpeed, -diffPos.Y * constantSpeed, -diffPos.Z * constantSpeed);
                        }
                    }
                }

                if (Game.LastInputMethod == InputMethod.GamePad)
                {
                    if (Game.IsControlPressed(GTA.Control.PhoneExtraOption))
                    {
                        if (Drone.HeightAboveGround >= 0.25f)
                        {
                            Vector3 diffPos = Drone.Position - Drone.GetOffsetPosition(new Vector3(0f, 0f, -1f));
                            float constantSpeed = 5f;
                            Drone.Velocity = new Vector3(-diffPos.X * constantSpeed, -diffPos.Y * constantSpeed, -diffPos.Z * constantSpeed);
                        }
                    }
                }

                // The tranquilizer fires only from a full meter, and firing sets TranqActive,
                // which drains the meter. One press therefore gives one shot per full charge.
                if (Game.IsControlPressed(GTA.Control.Attack))
                {
                    if (TranqPerc >= 100)
                    {
                        TranqActive = true;
                        Function.Call(Hash.USE_PARTICLE_FX_ASSET, "scr_ie_vv");
                        Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "scr_ie_vv");
                        // Waits one frame at a time until the particle asset is loaded, before the
                        // muzzle flash is started.
                        while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "scr_ie_vv"))
                        {
                            Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "scr_ie_vv");
                            Wait(1);
                        }
                        Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_ON_ENTITY, "scr_ie_vv_muzzle_flash", Drone, 0f, -0.2f, 0f, 180f, 0f, 0f, 0.4f, false, false, false);
                        Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Shock_Fire", "DLC_BTL_Drone_Sounds");
                        Vector3 shotStart = DroneRotational.GetOffsetPosition(new Vector3(0, 0.1f, -0.005f));
                        Vector3 shotEnd = DroneRotational.GetOffsetPosition(new Vector3(0f, 5f, 0f));
                        // Fires a single stun-gun round with damage 1 from just in front of the
                        // rotational prop to 5 m ahead along its pitch and yaw. The invisible ped
                        // is named as the shooter.
                        Function.Call(Hash.SHOOT_SINGLE_BULLET_BETWEEN_COORDS, shotStart.X, shotStart.Y, shotStart.Z, shotEnd.X, shotEnd.Y, shotEnd.Z, 1, true, Function.Call<int>(Hash.GET_HASH_KEY, "WEAPON_STUNGUN"), TargettablePed, true, true, -1.0f);
                    }
                }

                // Firing is allowed while the meter is 0 or above, at most once every 200 ms. Each
                // shot takes 5, and the meter refills only after it has gone below zero. From 100
                // that takes 21 shots, ending at -5, followed by 105 ticks of refill.
                if (Game.IsControlPressed(GTA.Control.Aim))
                {
                    if (MachineGunPerc >= 0)
                    {
                        if (Game.GameTime >= NextMachineGunFiretime)
                        {
                            // Dropping below zero sets MachineGunActive, and that starts the
                            // refill in the block above.
                            MachineGunPerc -= 5;
                            if (MachineGunPerc < 0)
                            {
                                MachineGunActive = true;
                            }
                            Function.Call(Hash.USE_PARTICLE_FX_ASSET, "scr_ie_vv");
                            Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "scr_ie_vv");
                            while (!Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, "scr_ie_vv"))
                            {
                                Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, "scr_ie_vv");
                                Wait(1);
                            }
                            Function.Call(Hash.START_PARTICLE_FX_NON_LOOPED_ON_ENTITY, "scr_ie_vv_muzzle_flash", Drone, 0f, -0.2f, 0f, 180f, 0f, 0f, 0.4f, false, false, false);
                            Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Gun_Fire", "GTAO_Drone_Sounds");
                            Vector3 shotStart = DroneRotational.GetOffsetPosition(new Vector3(0, 0.1f, -0.005f));
                            Vector3 shotEnd = DroneRotational.GetOffsetPosition(new Vector3(0f, 5f, 0f));
                            Function.Call(Hash.SHOOT_SINGLE_BULLET_BETWEEN_COORDS, shotStart.X, shotStart.Y, shotStart.Z, shotEnd.X, shotEnd.Y, shotEnd.Z, 25, true, Function.Call<int>(Hash.GET_HASH_KEY, "WEAPON_COMBATMG_MK2"), TargettablePed, true, true, -1.0f);

                            // Sets the 200 ms gap between shots.
                            NextMachineGunFiretime = Game.GameTime + 200;
                        }
                    }                   
                }
                
                // The session ends on Reload or when the drone's ped dies. Its health falling to
                // 100 or below already shows an empty HP bar.
                if (Game.IsControlPressed(GTA.Control.Reload) || !TargettablePed.IsAlive)
                {
                    Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "Self_Destruct", "GTAO_Drone_Sounds");
                    // Since UsingDrone is true here, this call deletes the drone and pauses the
                    // script for 3 seconds before the exit scene begins.
                    ToggleDrone(Game.Player.Character.GetOffsetPosition(new Vector3(0f, 1f, 0f)), Game.Player.Character.Heading);
                    // Setting this flag hands the following ticks to the exit branch, which waits
                    // for the "exit" clip to finish.
                    PlayingExitDroneScene = true;
                    string dict = "anim_heist@hs3f@ig4_drone@male@";
                    LoadDict(dict);

                    UseDroneScene = Function.Call<int>(Hash.CREATE_SYNCHRONIZED_SCENE, ScenePos.X, ScenePos.Y, ScenePos.Z, 0.0, 0.0, SceneRot.Z, 2);
                    Function.Call(Hash.TASK_SYNCHRONIZED_SCENE, Game.Player.Character, UseDroneScene, LoadDict(dict), "exit", 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, Game.Player.Character, UseDroneScene, "exit", LoadDict(dict), 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, FakeDrone, UseDroneScene, "exit_drone", LoadDict(dict), 16f, -16f, 0, 1148846080);
                    Function.Call(Hash.PLAY_SYNCHRONIZED_ENTITY_ANIM, FakePhone, UseDroneScene, "exit_phone", LoadDict(dict), 16f, -16f, 0, 1148846080);
                }

                // This is called for its side effect on the look offsets. The camera position it
                // sets is overwritten a few lines below.
                Cam.Position = ProcessNewPos(Cam.Position);
                // DroneRotational follows Drone's physical position every tick. The camera sits
                // just ahead of and below its centre, so it tilts with the prop.
                DroneRotational.Position = Drone.Position;
                Cam.Position = DroneRotational.GetOffsetPosition(new Vector3(0.0f, 0.1f, -0.0075f));
                Cam.Rotation = new Vector3(DroneRotational.Rotation.X, DroneRotational.Rotation.Y, DroneRotational.Rotation.Y);
                // The flight view limits the stored pitch to ±25, which is tighter than the ±90
                // that ProcessNewPos applies.
                if (OffsetRotX < -25.0)
                {
                    OffsetRotX = -25f;
                }
                if (OffsetRotX > 25.0)
                {
                    OffsetRotX = 25f;
                }
                // Pitch and yaw come from the look offsets and the roll tilt is kept. Any pitch
                // tilt added by the movement blocks this tick is replaced, so only roll carries
                // over between ticks.
                DroneRotational.Rotation = new Vector3(OffsetRotX, DroneRotational.Rotation.Y, OffsetRotZ);
                // This is the camera's final rotation for the tick; it replaces the one assigned a
                // few lines above.
                Cam.Rotation = new Vector3(OffsetRotX, DroneRotational.Rotation.Y, OffsetRotZ);
                // Drone takes only the yaw, so it stays level, and its offset vectors give
                // horizontal forward and sideways motion and vertical climb.
                Drone.Rotation = new Vector3(0f, 0f, DroneRotational.Rotation.Z);
                // The physical drone is hidden every tick; DroneRotational is the model that is
                // seen.
                Drone.Opacity = 0;
                // Keeps the player in place while flying; the exit branch and the teardown paths
                // unfreeze the player.
                Game.Player.Character.IsPositionFrozen = true;
            }
        }

        /// <summary>
        /// Runs when the script is aborted. It releases the same resources as DeleteDrone, plus the
        /// scene props, but without any Wait and without the out-of-range effect.
        /// </summary>
        public void onShutdown(object sender, EventArgs e)
        {
            if (FakeDrone != null)
                FakeDrone.Delete();
            if (FakePhone != null)
                FakePhone.Delete();
            if (TargettablePed != null)
                TargettablePed.Delete();

            // DroneFxAudio may be -1 here if no drone was flying.
            Function.Call(Hash.STOP_SOUND, DroneFxAudio);
            Function.Call(Hash.RELEASE_SOUND_ID, DroneFxAudio);
            DroneFxAudio = -1;
            if (Function.Call<bool>(Hash.IS_AUDIO_SCENE_ACTIVE, "ULP5_Deal_Breaker_Drone_View_Scene"))
            {
                Function.Call(Hash.STOP_AUDIO_SCENE, "ULP5_Deal_Breaker_Drone_View_Scene");
            }
            if (Cam != null)
            {
                World.RenderingCamera = Cam;
                Function.Call(Hash.RENDER_SCRIPT_CAMS, 0, 0, 3000, 1, 0);
                Cam.IsActive = false;
                Cam.Delete();
            }
            // Unfreezes the player whether or not a drone was active.
            Game.Player.Character.IsPositionFrozen = false;
            if (Drone != null)
            {
                Drone.Delete();
            }
            if (DroneRotational != null)
            {
                DroneRotational.Delete();
            }
            // Resets the timecycle in the same way as the end of DeleteDrone, in case the script
            // stops during a transition.
            Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            Function.Call(Hash.POP_TIMECYCLE_MODIFIER);
            Function.Call(Hash.SET_TIMECYCLE_MODIFIER, "default");
            if (Function.Call<int>(Hash.GET_TIMECYCLE_MODIFIER_INDEX) != -1)
            {
                Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
            }
        }
    }
}
