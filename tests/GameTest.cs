using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh, in a new working folder holding a copy of data/, with the
/// game's static state back to its first values, and drives the example's scenes with its commands.
/// A test fails when the game logged an error the test did not expect.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly string previous = Directory.GetCurrentDirectory();
    private readonly TextWriter console = Console.Out;
    /// <summary>What the game printed.</summary>
    protected readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Directory.CreateDirectory(Path.Combine(folder, "Saves", "common"));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "dictionary.xml"), Path.Combine(folder, "dictionary.xml"));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Saves", "common", "Achievement.data"), Path.Combine(folder, "Saves", "common", "Achievement.data"));
        Directory.SetCurrentDirectory(folder);
        Console.SetOut(printed);
        Restart();
        Scenes.Survis = false;
        Scenes.Register();
    }

    /// <summary>The scripts' static fields as a new run of the program finds them.</summary>
    private static readonly List<(FieldInfo field, object value)> firstValues = FirstValues();

    private static List<(FieldInfo, object)> FirstValues()
    {
        var values = new List<(FieldInfo, object)>();
        foreach (var type in typeof(BoardCreator).Assembly.GetTypes())
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) values.Add((f, f.GetValue(null)));
        }
        return values;
    }

    /// <summary>As a new run of the program: the scripts' static fields take their first values again.</summary>
    protected static void Restart()
    {
        foreach (var (field, value) in firstValues)
            field.SetValue(null, value is IList list ? Activator.CreateInstance(value.GetType(), list) : value);
        Host.Reset();
    }

    protected static void Start(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    protected static string Do(params string[] commands)
    {
        string output = "";
        foreach (var c in commands) output += Commands.Run(c);
        return output;
    }

    /// <summary>From the main menu: a new game with that name and seed, up to the game scene.</summary>
    protected static void NewGame(string name = "Ana", int seed = 1234)
    {
        Start("MainMenu");
        Do("click menu menuNouvellePartie", "type seedfield " + seed, "type nomsave " + name, "click menu play", "wait 0.2");
        Assert.Equal("Tower_waves", Host.SceneName);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static BoardCreator Board => Get<BoardCreator>("GameManager");

    protected static GameObject Player => GameObject.Find("Player");

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.SetCurrentDirectory(previous);
        try { Directory.Delete(folder, true); } catch (IOException) { }
        Assert.True(Host.errors.Count == 0, string.Join("\n", Host.errors));
    }
}
