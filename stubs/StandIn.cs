// Stand-in for ScriptHookVDotNet v3 and GTA V: a plain model of the game's clock, input, world and natives. It is not
// the game: it keeps what the scripts did and answers from that, and records every native call, entity creation and
// deletion and notification where the tests and the start can read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GTA.Math;
using GTA.Native;

namespace GTA
{
    /// <summary>One recorded event: a native by its Hash member's name or its number, "create", "delete", "notification" or "marker".</summary>
    public sealed class Record
    {
        internal Record(int frame, string name, object[] args)
        {
            Frame = frame;
            Name = name;
            Args = args;
        }

        public int Frame { get; }

        public string Name { get; }

        public object[] Args { get; }

        public override string ToString() => Frame + " " + Name + "(" + string.Join(", ", Args.Select(Format)) + ")";

        static string Format(object arg) =>
            arg is string text ? "\"" + text + "\""
            : arg is float || arg is double ? Convert.ToDouble(arg).ToString("0.####", CultureInfo.InvariantCulture)
            : arg is IntPtr ? "pointer" : arg is OutputArgument ? "out" : arg?.ToString() ?? "null";
    }

    public static class StandIn
    {
        /// <summary>Milliseconds a frame.</summary>
        public const int Step = 20;

        /// <summary>Milliseconds that a synchronized scene takes to play through.</summary>
        public const int ClipLength = 1000;

        public const float GroundZ = 0f;

        public static int Frame { get; private set; }

        public static int GameTime { get; private set; }

        public static List<Record> Records { get; private set; }

        public static List<Entity> Entities { get; private set; }

        public static List<Camera> Cameras { get; private set; }

        public static Player Player { get; private set; }

        public static InputMethod InputMethod { get; private set; }

        /// <summary>While set, the on-screen keyboard is being edited.</summary>
        public static bool KeyboardOpen { get; set; }

        /// <summary>Milliseconds that a scaleform movie takes to load after its first request; 0 at a new world.</summary>
        public static int MovieLoadTime { get; set; }

        internal static HashSet<Control> Held, HeldBefore;
        internal static Dictionary<Control, float> Axes;
        internal static bool ScriptCamsRendered;
        internal static HashSet<int> LoadedModels;

        static int nextHandle, nextSound;
        static Dictionary<string, int> movies;
        static Dictionary<int, int> moviesLoadedAt;
        static HashSet<string> assets, audioScenes;
        static Dictionary<int, int> sceneStarts;
        static HashSet<int> playingSounds;
        static List<string> timecycles;
        static string timecycle;
        static Random random;

        static StandIn() => Reset();

        /// <summary>A new world: the clock at 0, nothing recorded, and the player on foot at the origin.</summary>
        public static void Reset()
        {
            Frame = GameTime = nextHandle = nextSound = MovieLoadTime = 0;
            Records = new List<Record>();
            Entities = new List<Entity>();
            Cameras = new List<Camera>();
            InputMethod = InputMethod.MouseAndKeyboard;
            KeyboardOpen = ScriptCamsRendered = false;
            Held = new HashSet<Control>();
            HeldBefore = new HashSet<Control>();
            Axes = new Dictionary<Control, float>();
            LoadedModels = new HashSet<int>();
            movies = new Dictionary<string, int>();
            moviesLoadedAt = new Dictionary<int, int>();
            assets = new HashSet<string>();
            audioScenes = new HashSet<string>();
            sceneStarts = new Dictionary<int, int>();
            playingSounds = new HashSet<int>();
            timecycles = new List<string>();
            timecycle = null;
            random = new Random(0);
            Player = new Player(new Ped(new Model("player"), new Vector3(0f, 0f, 1f), 0f));
        }

        internal static void SetInput(IEnumerable<Control> held, IDictionary<Control, float> axes, InputMethod method)
        {
            Held = new HashSet<Control>(held);
            Axes = new Dictionary<Control, float>(axes ?? new Dictionary<Control, float>());
            InputMethod = method;
        }

        internal static void NextFrame()
        {
            HeldBefore = new HashSet<Control>(Held);
            foreach (Entity entity in Entities.OrderBy(entity => entity.IsAttached).ToList())
                entity.Update(Step / 1000f);
            GameTime += Step;
            Frame++;
        }

        internal static int NextHandle() => ++nextHandle;

        internal static void Record(string name, params object[] args) => Records.Add(new Record(Frame, name, args));

        /// <summary>Turns a vector by a rotation in degrees: roll about Y, then pitch about X, then yaw about Z.</summary>
        internal static Vector3 Rotate(Vector3 rotation, Vector3 v) => AboutZ(rotation.Z, AboutX(rotation.X, AboutY(rotation.Y, v)));

        static Vector3 Unrotate(Vector3 rotation, Vector3 v) => AboutY(-rotation.Y, AboutX(-rotation.X, AboutZ(-rotation.Z, v)));

        static Vector3 AboutZ(float degrees, Vector3 v) =>
            new Vector3(v.X * Cos(degrees) - v.Y * Sin(degrees), v.X * Sin(degrees) + v.Y * Cos(degrees), v.Z);

        static Vector3 AboutX(float degrees, Vector3 v) =>
            new Vector3(v.X, v.Y * Cos(degrees) - v.Z * Sin(degrees), v.Y * Sin(degrees) + v.Z * Cos(degrees));

        static Vector3 AboutY(float degrees, Vector3 v) =>
            new Vector3(v.X * Cos(degrees) + v.Z * Sin(degrees), v.Y, v.Z * Cos(degrees) - v.X * Sin(degrees));

        static float Sin(float degrees) => (float)System.Math.Sin(degrees * System.Math.PI / 180.0);

        static float Cos(float degrees) => (float)System.Math.Cos(degrees * System.Math.PI / 180.0);

        static float Degrees(double radians) => (float)(radians * 180.0 / System.Math.PI);

        /// <summary>The game's joaat hash of the lower-cased name.</summary>
        internal static uint Joaat(string name)
        {
            uint hash = 0;
            foreach (char c in name.ToLowerInvariant())
            {
                hash += c;
                hash += hash << 10;
                hash ^= hash >> 6;
            }
            hash += hash << 3;
            hash ^= hash >> 11;
            hash += hash << 15;
            return hash;
        }

        /// <summary>
        /// Where a world point shows on screen, through the rendering camera or else the gameplay camera: true with
        /// the screen position (0 to 1 from the top left) when the point lies in front within the field of view.
        /// </summary>
        static bool Project(Vector3 point, out float screenX, out float screenY)
        {
            Camera camera = World.RenderingCamera;
            Vector3 local = Unrotate(camera?.Rotation ?? GameplayCamera.Rotation, point - (camera?.Position ?? GameplayCamera.Position));
            float tangent = (float)System.Math.Tan((camera?.FieldOfView ?? GameplayCamera.FieldOfView) * System.Math.PI / 360.0);
            float up = local.Y > 0f ? local.Z / (local.Y * tangent) : 2f;
            // Assumes a 16:9 screen whatever the display. With a 50 degree field of view, a point
            // 10 ahead reaches the right edge when it lies about 10 * tan 25° * 16 / 9 ≈ 8.29 to
            // the right.
            float right = local.Y > 0f ? local.X / (local.Y * tangent * 16f / 9f) : 2f;
            screenX = 0.5f + right / 2f;
            screenY = 0.5f - up / 2f;
            return System.Math.Abs(up) <= 1f && System.Math.Abs(right) <= 1f;
        }

        static int Int(object arg) =>
            arg is Entity entity ? entity.Handle : arg is Camera camera ? camera.Handle : arg is bool b ? (b ? 1 : 0) : Convert.ToInt32(arg ?? 0);

        static float Float(object arg) => Convert.ToSingle(arg);

        static Camera Cam(object arg) => Cameras.FirstOrDefault(camera => camera.Handle == Int(arg));

        /// <summary>Records the call, then answers the natives that the scripts read from the stand-in's state; every other native returns 0.</summary>
        internal static object CallNative(Hash hash, InputArgument[] arguments)
        {
            object[] a = arguments.Select(argument => argument is OutputArgument ? argument : argument.Value).ToArray();
            Record(Enum.IsDefined(typeof(Hash), hash) ? hash.ToString() : "0x" + ((ulong)hash).ToString("X16"), a);
            switch (hash)
            {
                case Hash.UPDATE_ONSCREEN_KEYBOARD:
                    // Gives 0 while KeyboardOpen is set and 3 otherwise. It never gives the 1 or 2
                    // that the game returns for a finished or cancelled keyboard.
                    return KeyboardOpen ? 0 : 3;
                case Hash.CREATE_SYNCHRONIZED_SCENE:
                    sceneStarts[sceneStarts.Count + 1] = GameTime;
                    return sceneStarts.Count;
                case Hash.GET_SYNCHRONIZED_SCENE_PHASE:
                    // Every scene here takes ClipLength to play, whatever its clip. A scene
                    // started at GameTime 0 has phase 0.5 at 500 and stays at 1 from 1000 on.
                    return sceneStarts.TryGetValue(Int(a[0]), out int start) ? System.Math.Min(1f, (GameTime - start) / (float)ClipLength) : 0f;
                case Hash.REQUEST_ANIM_DICT:
                case Hash.REQUEST_NAMED_PTFX_ASSET:
                case Hash.REQUEST_STREAMED_TEXTURE_DICT:
                    // An asset counts as loaded as soon as it is requested, so the matching
                    // HAS_..._LOADED call is true from that same frame on. In the game, assets
                    // stream in over later frames.
                    assets.Add(hash.ToString().Split('_')[1] + a[0]);
                    return null;
                case Hash.HAS_ANIM_DICT_LOADED:
                case Hash.HAS_NAMED_PTFX_ASSET_LOADED:
                case Hash.HAS_STREAMED_TEXTURE_DICT_LOADED:
                    return assets.Contains(hash.ToString().Split('_')[1] + a[0]);
                case Hash.REQUEST_SCALEFORM_MOVIE:
                case Hash.REQUEST_SCALEFORM_MOVIE_WITH_IGNORE_SUPER_WIDESCREEN:
                    if (!movies.TryGetValue((string)a[0], out int movie))
                    {
                        // Each movie name gets one handle. A second request for the same name
                        // returns the first handle and keeps its first load time.
                        movies[(string)a[0]] = movie = movies.Count + 1;
                        moviesLoadedAt[movie] = GameTime + MovieLoadTime;
                    }
                    return movie;
                case Hash.HAS_SCALEFORM_MOVIE_LOADED:
                    return moviesLoadedAt.TryGetValue(Int(a[0]), out int loadedAt) && GameTime >= loadedAt;
                case Hash.START_AUDIO_SCENE:
                    audioScenes.Add((string)a[0]);
                    return null;
                case Hash.STOP_AUDIO_SCENE:
                    audioScenes.Remove((string)a[0]);
                    return null;
                case Hash.IS_AUDIO_SCENE_ACTIVE:
                    return audioScenes.Contains((string)a[0]);
                case Hash.GET_SOUND_ID:
                    return ++nextSound;
                case Hash.PLAY_SOUND_FROM_ENTITY:
                    // A sound here plays until STOP_SOUND, so HAS_SOUND_FINISHED stays false for
                    // it. In the game, a sound can end by itself.
                    playingSounds.Add(Int(a[0]));
                    return null;
                case Hash.STOP_SOUND:
                    playingSounds.Remove(Int(a[0]));
                    return null;
                case Hash.HAS_SOUND_FINISHED:
                    return !playingSounds.Contains(Int(a[0]));
                case Hash.SET_TIMECYCLE_MODIFIER:
                    timecycle = (string)a[0];
                    if (!timecycles.Contains(timecycle))
                        timecycles.Add(timecycle);
                    return null;
                case Hash.CLEAR_TIMECYCLE_MODIFIER:
                    timecycle = null;
                    return null;
                case Hash.GET_TIMECYCLE_MODIFIER_INDEX:
                    // The index is the modifier's place in the order the scripts first set it, not
                    // its index in the game's table. It is -1 while no modifier is set.
                    return timecycles.IndexOf(timecycle);
                case Hash.RENDER_SCRIPT_CAMS:
                    ScriptCamsRendered = Int(a[0]) != 0;
                    return null;
                case Hash.DOES_CAM_EXIST:
                    return Cam(a[0]) != null;
                case Hash.GET_CAM_ROT:
                    return Cam(a[0])?.Rotation ?? Vector3.Zero;
                case Hash.GET_CAM_COORD:
                    return Cam(a[0])?.Position ?? Vector3.Zero;
                case Hash.GET_SCREEN_COORD_FROM_WORLD_COORD:
                    if (!Project(new Vector3(Float(a[0]), Float(a[1]), Float(a[2])), out float screenX, out float screenY))
                        return false;
                    ((OutputArgument)a[3]).Result = screenX;
                    ((OutputArgument)a[4]).Result = screenY;
                    return true;
                case Hash.ROUND:
                    return (int)System.Math.Round(Float(a[0]), MidpointRounding.AwayFromZero);
                case Hash.VDIST2:
                    Vector3 d = new Vector3(Float(a[0]) - Float(a[3]), Float(a[1]) - Float(a[4]), Float(a[2]) - Float(a[5]));
                    return d.X * d.X + d.Y * d.Y + d.Z * d.Z;
                case Hash.GET_RANDOM_INT_IN_RANGE:
                    return random.Next(Int(a[0]), Int(a[1]));
                case Hash.GET_HASH_KEY:
                    return (int)Joaat((string)a[0]);
                case Hash.GET_CONTROL_INSTRUCTIONAL_BUTTONS_STRING:
                    // Gives t_ or b_ followed by the control's number, rather than the game's
                    // button token.
                    return (InputMethod == InputMethod.GamePad ? "b_" : "t_") + Int(a[1]);
                case Hash.PLAYER_ID:
                    return 0;
                case Hash.GET_PLAYER_NAME:
                    return Player.Name;
                case Hash.SIN:
                    return Sin(Float(a[0]));
                case Hash.COS:
                    return Cos(Float(a[0]));
                case Hash.ATAN:
                    return Degrees(System.Math.Atan(Float(a[0])));
                case Hash.ATAN2:
                    return Degrees(System.Math.Atan2(Float(a[0]), Float(a[1])));
                case Hash.ABSI:
                    return System.Math.Abs(Int(a[0]));
                default:
                    return null;
            }
        }
    }
}
