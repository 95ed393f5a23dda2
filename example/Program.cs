// The start: loads the built script DLL on the stand-in, plays the frames of the input file named on the command
// line, prints what the scripts did and the world after the last frame, then unloads the scripts.
// An input line is one frame: the controls held, by GTA.Control name or number; NAME=value for an axis; xN plays the
// line N times; the word gamepad switches the line to the gamepad; # starts a comment.
using System.Globalization;
using GTA;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <input file>");
    return 2;
}
var runner = ScriptRunner.Load(Path.Combine(AppContext.BaseDirectory, "GTAO_Nano_Drone.dll"));
int printed = 0;
void Print()
{
    for (; printed < StandIn.Records.Count; printed++)
        Console.WriteLine(StandIn.Records[printed]);
}
foreach (string raw in File.ReadLines(args[0]))
{
    var held = new List<Control>();
    var axes = new Dictionary<Control, float>();
    var method = InputMethod.MouseAndKeyboard;
    int repeat = 1;
    string[] words = raw.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    foreach (string word in words)
    {
        string[] axis = word.Split('=');
        if (word.Equals("gamepad", StringComparison.OrdinalIgnoreCase))
            method = InputMethod.GamePad;
        else if (word[0] == 'x' && int.TryParse(word[1..], out int times))
            repeat = times;
        else if (axis.Length == 2)
            axes[Enum.Parse<Control>(axis[0], true)] = float.Parse(axis[1], CultureInfo.InvariantCulture);
        else
            held.Add(Enum.Parse<Control>(word, true));
    }
    for (int i = 0; i < repeat && words.Length > 0; i++)
    {
        runner.Play(held, axes, method);
        Print();
    }
}
Console.WriteLine("-- world after frame " + StandIn.Frame + " --");
foreach (Entity entity in StandIn.Entities)
    Console.WriteLine($"{entity} {entity.Model} at {entity.Position} rotation {entity.Rotation} frozen {entity.IsPositionFrozen} visible {entity.IsVisible} health {entity.Health}");
runner.Unload();
Print();
return 0;
