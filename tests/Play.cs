using GTA;
using GTAO_Nano_Drone;
using Record = GTA.Record;

// The stand-in's world is one for the whole process, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GTAO_Nano_Drone.Tests;

/// <summary>A scaleform method call read back from the recorded natives: the movie, the method and its parameters.</summary>
record Method(int Frame, int Movie, string Name, List<object> Args);

static class Play
{
    /// <summary>A fresh copy of the built script DLL on a new world, as the game loads it.</summary>
    public static ScriptRunner Load() => ScriptRunner.Load(typeof(FlyableDrone).Assembly.Location);

    public static IEnumerable<Record> Calls(string name, int fromFrame = 0) =>
        StandIn.Records.Where(record => record.Name == name && record.Frame >= fromFrame);

    public static bool Launching() => Calls("CREATE_SYNCHRONIZED_SCENE").Any();

    /// <summary>Plays empty frames until the condition holds, at most max of them.</summary>
    public static void Until(this ScriptRunner runner, Func<bool> condition, int max = 2000)
    {
        for (int i = 0; i < max && !condition(); i++)
            runner.Play();
        Assert.True(condition(), "the condition did not come true in " + max + " frames");
    }

    /// <summary>The drone's physics prop, the first of its two props.</summary>
    public static Entity Drone => StandIn.Entities.FirstOrDefault(entity => entity.Model.ToString() == "m24_2_prop_m42_drone_01a");

    public static Entity HiddenPed => StandIn.Entities.OfType<Ped>().FirstOrDefault(ped => ped != Game.Player.Character);

    /// <summary>Presses the drone key and plays on until the drone flies with its HUD.</summary>
    public static ScriptRunner Launch(ScriptRunner runner = null)
    {
        runner ??= Load();
        int from = StandIn.Frame;
        runner.Play(Control.PhoneCameraFocusLock);
        runner.Until(() => Methods("SET_HEADING", from).Any());
        return runner;
    }

    public static IEnumerable<object> Texts(int fromFrame = 0) =>
        Calls("0x6C188BE134E074AA", fromFrame).Select(record => record.Args[0]);

    public static IEnumerable<Record> Sprites(string texture, int fromFrame = 0) =>
        Calls("DRAW_SPRITE", fromFrame).Where(record => (string)record.Args[1] == texture);

    /// <summary>Every scaleform method that the scripts called, with its parameters: numbers, bools, labels and strings.</summary>
    public static List<Method> Methods(string name = null, int fromFrame = 0)
    {
        var methods = new List<Method>();
        Method open = null;
        foreach (Record record in StandIn.Records.Where(record => record.Frame >= fromFrame))
        {
            if (record.Name == "BEGIN_SCALEFORM_MOVIE_METHOD")
                methods.Add(open = new Method(record.Frame, (int)record.Args[0], (string)record.Args[1], new List<object>()));
            else if (record.Name == "END_SCALEFORM_MOVIE_METHOD")
                open = null;
            else if (open != null && (record.Name.StartsWith("SCALEFORM_MOVIE_METHOD_ADD_PARAM") || record.Name == "0x6C188BE134E074AA"
                || record.Name == "ADD_TEXT_COMPONENT_INTEGER" || (record.Name == "BEGIN_TEXT_COMMAND_SCALEFORM_STRING" && (string)record.Args[0] != "STRING")))
                open.Args.Add(record.Args[0]);
        }
        return methods.Where(method => name == null || method.Name == name).ToList();
    }

    public static List<int> Ints(string method, int fromFrame = 0) =>
        Methods(method, fromFrame).Select(call => Convert.ToInt32(call.Args[0])).ToList();
}
