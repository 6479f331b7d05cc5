using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the start's own host: its scenes, its commands, its printed lines. The
/// engine stand-in is one process-wide scene, so tests run one at a time.
/// </summary>
public abstract class GameTest
{
    private readonly StringWriter output = new StringWriter();
    private readonly GameHost host;

    protected GameTest()
    {
        Console.SetOut(output);
        host = new GameHost();
    }

    protected static PlayerScript Cat => UnityEngine.Object.FindFirstObjectByType<PlayerScript>();

    protected static string CatState => Cat.GetComponent<Animator>().StateName;

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            host.Execute(command);
        }
        return output.ToString().Substring(start);
    }

    /// <summary>Starts the game from the main menu, waits out the start cutscene and runs the commands.</summary>
    protected string EnterHouse(params string[] commands) => Do("call Menu.StartGame", "wait 110") + Do(commands);

    protected static GameObject Named(string name) => GameObject.Find(name);
}
