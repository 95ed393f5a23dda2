// Stand-in for ScriptHookVDotNet v3 and GTA V: scripts, their settings files and the runner that loads and ticks them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GTA
{
    public abstract class Script
    {
        public event EventHandler Tick;

        public event EventHandler Aborted;

        /// <summary>Lets the clock and the world run on until ms have passed, at least one frame.</summary>
        public static void Wait(int ms)
        {
            int end = StandIn.GameTime + ms;
            do
                StandIn.NextFrame();
            while (StandIn.GameTime < end);
        }

        public static void Yield() => StandIn.NextFrame();

        internal void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);

        internal void RaiseAborted() => Aborted?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>An ini file: [section] lines, then key=value lines; a line starting with ';' is a comment.</summary>
    public sealed class ScriptSettings
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>'\' in the path is a folder separator, as in the game; a missing file gives empty settings.</summary>
        public static ScriptSettings Load(string filename)
        {
            var settings = new ScriptSettings();
            string path = filename.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
                return settings;
            string section = "";
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2).Trim();
                else if (equals > 0 && !line.StartsWith(";"))
                    settings.values[section + "]" + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
            return settings;
        }

        /// <summary>The stored value parsed as T, or defaultvalue where the key is absent or does not parse.</summary>
        public T GetValue<T>(string section, string name, T defaultvalue)
        {
            if (!values.TryGetValue(section + "]" + name, out string value))
                return defaultvalue;
            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return defaultvalue;
            }
        }
    }

    /// <summary>
    /// What ScriptHookVDotNet does in the game: constructs every Script subclass of a script assembly, raises Tick on
    /// each of them once a frame, and Aborted when the scripts are unloaded.
    /// </summary>
    public sealed class ScriptRunner
    {
        ScriptRunner(List<Script> scripts)
        {
            Scripts = scripts;
        }

        public IReadOnlyList<Script> Scripts { get; }

        /// <summary>Loads a fresh copy of the script DLL, so its static fields start anew as after a reload in the game.</summary>
        public static ScriptRunner Load(string assemblyPath) => Load(Assembly.Load(File.ReadAllBytes(assemblyPath)));

        /// <summary>Starts a new world and constructs the assembly's scripts in it.</summary>
        public static ScriptRunner Load(Assembly assembly)
        {
            StandIn.Reset();
            return new ScriptRunner(assembly.GetTypes()
                .Where(type => type.IsSubclassOf(typeof(Script)) && !type.IsAbstract)
                .OrderBy(type => type.FullName)
                .Select(type => (Script)Activator.CreateInstance(type, true))
                .ToList());
        }

        public void Play(params Control[] held) => Play(held, null, InputMethod.MouseAndKeyboard);

        /// <summary>One frame: sets the input, ticks each script, then moves the world and the clock on.</summary>
        public void Play(IEnumerable<Control> held, IDictionary<Control, float> axes, InputMethod method)
        {
            StandIn.SetInput(held, axes, method);
            foreach (Script script in Scripts)
                script.RaiseTick();
            StandIn.NextFrame();
        }

        public void Unload()
        {
            foreach (Script script in Scripts)
                script.RaiseAborted();
        }
    }
}
