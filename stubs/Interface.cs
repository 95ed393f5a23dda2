// Stand-in for ScriptHookVDotNet v3 and GTA V: movies, audio, shape tests and notifications, all through the natives
// that StandIn records.
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public sealed class Scaleform
    {
        public Scaleform(string scaleformID)
        {
            Handle = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE, scaleformID);
        }

        public int Handle { get; }

        /// <summary>One ADD_PARAM native per argument by its type; a string is pushed as UI.RunScaleformFunction pushes one.</summary>
        public void CallFunction(string function, params object[] arguments)
        {
            Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, Handle, function);
            foreach (object argument in arguments)
            {
                // An argument of any other type is passed over here without a native, where
                // ScriptHookVDotNet throws ArgumentException.
                switch (argument)
                {
                    case int value:
                        Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_INT, value);
                        break;
                    case float value:
                        Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_FLOAT, value);
                        break;
                    case double value:
                        Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_FLOAT, (float)value);
                        break;
                    case bool value:
                        Function.Call(Hash.SCALEFORM_MOVIE_METHOD_ADD_PARAM_BOOL, value);
                        break;
                    case string value:
                        Function.Call(Hash.BEGIN_TEXT_COMMAND_SCALEFORM_STRING, "STRING");
                        Function.Call((Hash)7789129354908300458L, value);
                        Function.Call(Hash.END_TEXT_COMMAND_SCALEFORM_STRING);
                        break;
                }
            }
            Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
        }

        public void Render2D() => Function.Call(Hash.DRAW_SCALEFORM_MOVIE_FULLSCREEN, Handle, 255, 255, 255, 255, 0);
    }

    public static class Audio
    {
        public static void SetAudioFlag(AudioFlags flag, bool toggle) => Function.Call(Hash.SET_AUDIO_FLAG, flag.ToString(), toggle);
    }

    public static class ShapeTest
    {
        /// <summary>The capsule hits the flat ground below its lower end where it reaches down to it, and nothing else.</summary>
        public static ShapeTestHandle StartTestCapsule(Vector3 startPos, Vector3 endPos, float radius, IntersectFlags intersectFlags, Entity excludeEntity, ShapeTestOptions options)
        {
            Vector3 low = startPos.Z < endPos.Z ? startPos : endPos;
            return new ShapeTestHandle(new ShapeTestResult(low.Z - radius <= StandIn.GroundZ, new Vector3(low.X, low.Y, StandIn.GroundZ)));
        }
    }

    public struct ShapeTestHandle
    {
        readonly ShapeTestResult result;

        internal ShapeTestHandle(ShapeTestResult result)
        {
            this.result = result;
        }

        public bool IsRequestFailed => false;

        public void GetResult(out ShapeTestResult result) => result = this.result;
    }

    public struct ShapeTestResult
    {
        internal ShapeTestResult(bool didHit, Vector3 hitPosition)
        {
            DidHit = didHit;
            HitPosition = hitPosition;
        }

        public bool DidHit { get; }

        public Vector3 HitPosition { get; }
    }
}

namespace GTA.UI
{
    public static class Notification
    {
        /// <summary>
        /// Records the message and ignores blinking. It returns nothing here, while
        /// ScriptHookVDotNet returns the notification's handle.
        /// </summary>
        public static void Show(string message, bool blinking = false) => StandIn.Record("notification", message);
    }
}
