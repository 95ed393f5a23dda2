// Stand-in for ScriptHookVDotNet v3 and GTA V: native calls. Every call goes to StandIn, which records it and answers
// from its model of the game; results come back as the game's raw 64-bit values.
using System;

namespace GTA.Native
{
    public class InputArgument
    {
        internal readonly object Value;

        internal InputArgument(object value)
        {
            Value = value;
        }

        public static implicit operator InputArgument(int value) => new InputArgument(value);

        public static implicit operator InputArgument(float value) => new InputArgument(value);

        public static implicit operator InputArgument(double value) => new InputArgument(value);

        public static implicit operator InputArgument(bool value) => new InputArgument(value);

        public static implicit operator InputArgument(string value) => new InputArgument(value);

        public static implicit operator InputArgument(Entity value) => new InputArgument(value);

        public static implicit operator InputArgument(Camera value) => new InputArgument(value);

        public static unsafe implicit operator InputArgument(void* value) => new InputArgument(new IntPtr(value));
    }

    /// <summary>A value that the native writes back, read with GetResult after the call.</summary>
    public sealed class OutputArgument : InputArgument
    {
        internal object Result;

        public OutputArgument() : base(null)
        {
        }

        public T GetResult<T>() => Result is T value ? value : default;
    }

    public static class Function
    {
        public static void Call(Hash hash, params InputArgument[] arguments) => StandIn.CallNative(hash, arguments);

        public static T Call<T>(Hash hash, params InputArgument[] arguments) => Raw<T>(StandIn.CallNative(hash, arguments));

        /// <summary>
        /// A native's result is one 64-bit value, read as the type asked for: an int read of a float result gives its
        /// bits, a float read of an int result gives the float with those bits. Strings and vectors come as they are.
        /// </summary>
        static T Raw<T>(object result)
        {
            if (result is T same)
                return same;
            int raw = result is float f ? BitConverter.ToInt32(BitConverter.GetBytes(f), 0)
                : result is bool b ? (b ? 1 : 0)
                : result is int i ? i : 0;
            object read = typeof(T) == typeof(int) ? raw
                : typeof(T) == typeof(float) ? BitConverter.ToSingle(BitConverter.GetBytes(raw), 0)
                : typeof(T) == typeof(bool) ? (object)(raw != 0) : null;
            return read is T value ? value : default;
        }
    }
}
