using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A new run of the start command: the scripts' statics as in a new process, the game at
// MainMenu, and the commands that a user would type.
public sealed class Session
{
    readonly StringWriter output = new StringWriter();
    public readonly Game Game;

    public Session(params string[] lines)
    {
        ItemSelect.StopGame = true;
        (Soilder_1Movments.StopGame, Soilder_1Movments.Hitting, Soilder_1Movments.Life) = (true, false, 100);
        (Soilder_1Movments.HideMessage, Soilder_1Movments.PartName, Soilder_1Movments.PartsCount) = (false, string.Empty, 0);
        Game = new Game(output);
        Run(lines);
    }

    // Level_1 after the start screen's click, with L85A1 raised.
    public static Session Level1(params string[] lines) =>
        new Session(new[] { "load Level_1", "click", "frames 65" }.Concat(lines).ToArray());

    // Runs the commands and returns what they printed.
    public string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var line in lines) Game.Run(line);
        return output.ToString().Substring(start);
    }

    public string Show(string name = null) => Run(name == null ? "show" : "show " + name);

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Script<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
