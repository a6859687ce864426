using System;
using System.IO;
using Rive.Components;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a fresh session of the host example, through its scenes and commands.</summary>
public abstract class GameTest
{
    protected readonly Game game = new Game();

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Commands.Run(command);
    }

    /// <summary>What the game logs while it acts.</summary>
    protected static string Output(Action act)
    {
        var console = Console.Out;
        var written = new StringWriter();
        Console.SetOut(written);
        try { act(); }
        finally { Console.SetOut(console); }
        return written.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static object View(string name, string path) => Get<RiveWidget>(name).StateMachine.ViewModelInstance.Value(path);
    protected static T[] All<T>() where T : UnityEngine.Object => Array.ConvertAll(UnityEngine.Object.FindObjectsByType(typeof(T), FindObjectsSortMode.None), o => (T)o);

    /// <summary>An object built as a scene file holds it: fields set first, then it wakes.</summary>
    protected static T Build<T>(params object[] fields) where T : Component, new()
    {
        var built = new GameObject(typeof(T).Name);
        built.SetActive(false);
        var component = built.AddComponent<T>();
        Game.Set(component, fields);
        built.SetActive(true);
        return component;
    }
}
