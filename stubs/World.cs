// Stand-in for ScriptHookVDotNet v3 and GTA V: the game, the player, the world and what lives in it, kept by StandIn.
using System.Drawing;
using System.Linq;
using GTA.Math;

namespace GTA
{
    public static class Game
    {
        public static Player Player => StandIn.Player;

        /// <summary>Milliseconds since the world started; each frame adds StandIn.Step.</summary>
        public static int GameTime => StandIn.GameTime;

        public static InputMethod LastInputMethod => StandIn.InputMethod;

        public static bool IsCutsceneActive => false;

        public static bool IsControlPressed(Control control) => StandIn.Held.Contains(control);

        public static bool IsControlJustPressed(Control control) => StandIn.Held.Contains(control) && !StandIn.HeldBefore.Contains(control);

        /// <summary>The axis value set for this frame, else 1 for a held control and 0 for one that is not.</summary>
        public static float GetControlValueNormalized(Control control) =>
            StandIn.Axes.TryGetValue(control, out float value) ? value : IsControlPressed(control) ? 1f : 0f;
    }

    public sealed class Player
    {
        internal Player(Ped character)
        {
            Character = character;
        }

        public Ped Character { get; }

        public string Name => "Player";

        public bool IsClimbing => false;

        public bool CanControlCharacter { get; set; } = true;
    }

    public static class World
    {
        /// <summary>
        /// Places the prop exactly at position and ignores dynamic and placeOnGround.
        /// </summary>
        public static Prop CreateProp(Model model, Vector3 position, bool dynamic, bool placeOnGround) => new Prop(model, position);

        public static Ped CreatePed(Model model, Vector3 position, float heading) => new Ped(model, position, heading);

        public static Camera CreateCamera(Vector3 position, Vector3 rotation, float fieldOfView) => new Camera(position, rotation, fieldOfView);

        /// <summary>The script camera on screen, or null while the gameplay camera renders. Setting one activates it.</summary>
        public static Camera RenderingCamera
        {
            get => StandIn.ScriptCamsRendered ? StandIn.Cameras.LastOrDefault(camera => camera.IsActive) : null;
            set
            {
                if (value != null)
                    value.IsActive = true;
                StandIn.ScriptCamsRendered = value != null;
            }
        }

        /// <summary>
        /// Draws nothing. Only the type, position and scale are recorded; direction, rotation and
        /// color are dropped.
        /// </summary>
        public static void DrawMarker(MarkerType type, Vector3 position, Vector3 direction, Vector3 rotation, Vector3 scale, Color color) =>
            StandIn.Record("marker", type, position, scale);
    }

    public struct Model
    {
        readonly string name;

        public Model(string name)
        {
            this.name = name;
            Hash = (int)StandIn.Joaat(name);
        }

        public Model(PedHash hash)
        {
            name = null;
            Hash = (int)hash;
        }

        public int Hash { get; }

        /// <summary>
        /// Every model counts as valid and present here, whatever its name or hash.
        /// </summary>
        public bool IsValid => true;

        public bool IsInCdImage => true;

        public bool IsLoaded => StandIn.LoadedModels.Contains(Hash);

        /// <summary>
        /// Loads the model at once and ignores timeout. ScriptHookVDotNet's Request instead waits
        /// up to timeout and returns whether the model loaded.
        /// </summary>
        public void Request(int timeout) => StandIn.LoadedModels.Add(Hash);

        public void MarkAsNoLongerNeeded() => StandIn.LoadedModels.Remove(Hash);

        public override string ToString() => name ?? "0x" + ((uint)Hash).ToString("X8");
    }

    public abstract class Entity
    {
        Entity attachedTo;
        Vector3 attachOffset;

        internal Entity(Model model, Vector3 position, float heading, int health)
        {
            Handle = StandIn.NextHandle();
            Model = model;
            Position = position;
            Rotation = new Vector3(0f, 0f, heading);
            Health = health;
            StandIn.Entities.Add(this);
            StandIn.Record("create", this, model.ToString(), position);
        }

        public int Handle { get; }

        public Model Model { get; }

        public Vector3 Position { get; set; }

        /// <summary>Pitch, roll and yaw in degrees.</summary>
        public Vector3 Rotation { get; set; }

        public float Heading
        {
            get => Rotation.Z;
            set => Rotation = new Vector3(Rotation.X, Rotation.Y, value);
        }

        /// <summary>Units a second; the stand-in has no gravity or drag, so a velocity moves the entity only in the frame it is set.</summary>
        public Vector3 Velocity { get; set; }

        public bool IsPositionFrozen { get; set; }

        public bool IsVisible { get; set; } = true;

        public int Opacity { get; set; } = 255;

        public int Health { get; set; }

        public bool IsAlive => Health > 0;

        public bool IsCollisionEnabled { get; set; } = true;

        public bool IsCollisionProof { get; set; }

        public bool IsRecordingCollisions { get; set; }

        public bool IsInvincible { get; set; }

        public bool HasCollidedWithBuildingOrAnimatedBuilding => false;

        /// <summary>
        /// Measured to the flat ground at GroundZ, not to any terrain.
        /// </summary>
        public float HeightAboveGround => Position.Z - StandIn.GroundZ;

        public Blip AttachedBlip { get; private set; }

        public Blip AddBlip() => AttachedBlip = new Blip();

        public Vector3 GetOffsetPosition(Vector3 offset) => Position + StandIn.Rotate(Rotation, offset);

        public void AttachTo(Entity entity, Vector3 position)
        {
            attachedTo = entity;
            attachOffset = position;
            Position = entity.GetOffsetPosition(position);
        }

        public void Delete()
        {
            if (StandIn.Entities.Remove(this))
                StandIn.Record("delete", this);
        }

        /// <summary>One frame of the world: an attached entity follows its parent, an unfrozen one moves by its velocity.</summary>
        internal void Update(float seconds)
        {
            if (attachedTo != null)
                Position = attachedTo.GetOffsetPosition(attachOffset);
            else if (!IsPositionFrozen)
                Position += Velocity * seconds;
            Velocity = Vector3.Zero;
        }

        internal bool IsAttached => attachedTo != null;

        public override string ToString() => GetType().Name + " " + Handle;
    }

    public sealed class Prop : Entity
    {
        internal Prop(Model model, Vector3 position) : base(model, position, 0f, 1000)
        {
        }
    }

    public sealed class Vehicle : Entity
    {
        /// <summary>
        /// The constructor is private, so no vehicle is ever created and CurrentVehicle is always
        /// null.
        /// </summary>
        Vehicle() : base(default, default, 0f, 1000)
        {
        }
    }

    public sealed class Ped : Entity
    {
        internal Ped(Model model, Vector3 position, float heading) : base(model, position, heading, 200)
        {
        }

        public Vehicle CurrentVehicle => null;

        public bool IsSwimming => false;

        public bool IsSwimmingUnderWater => false;

        public bool IsInCombat => false;

        public bool BlockPermanentEvents { get; set; }

        public WeaponCollection Weapons { get; } = new WeaponCollection();

        public TaskInvoker Task { get; } = new TaskInvoker();
    }

    /// <summary>The stand-in's peds carry no weapons, so there is nothing to select.</summary>
    public sealed class WeaponCollection
    {
        public void Select(WeaponHash weapon)
        {
        }
    }

    /// <summary>The stand-in's peds have no tasks to clear.</summary>
    public sealed class TaskInvoker
    {
        public void ClearAllImmediately()
        {
        }
    }

    public sealed class Blip
    {
        public BlipSprite Sprite { get; set; }

        public int Rotation { get; set; }
    }

    public sealed class Camera
    {
        internal Camera(Vector3 position, Vector3 rotation, float fieldOfView)
        {
            Handle = StandIn.NextHandle();
            Position = position;
            Rotation = rotation;
            FieldOfView = fieldOfView;
            StandIn.Cameras.Add(this);
            StandIn.Record("create", this, "camera", position);
        }

        public int Handle { get; }

        public Vector3 Position { get; set; }

        public Vector3 Rotation { get; set; }

        /// <summary>Vertical, in degrees.</summary>
        public float FieldOfView { get; set; }

        public float FarClip { get; set; }

        public bool IsActive { get; set; }

        public void Delete()
        {
            if (StandIn.Cameras.Remove(this))
                StandIn.Record("delete", this);
        }

        public override string ToString() => "Camera " + Handle;
    }

    /// <summary>The gameplay camera follows the player: 4 behind and 1 above, looking along the player's heading.</summary>
    public static class GameplayCamera
    {
        public static Vector3 Position => Game.Player.Character.GetOffsetPosition(new Vector3(0f, -4f, 1f));

        public static Vector3 Rotation => new Vector3(0f, 0f, Game.Player.Character.Heading);

        public static float FieldOfView => 50f;
    }

    public static class ScriptCameraDirector
    {
        public static Camera RenderingCam => World.RenderingCamera;
    }
}
