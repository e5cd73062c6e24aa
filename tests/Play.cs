using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the example does and plays commands typed as on its standard input.</summary>
static class Play
{
    public static void Scene(int index, int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        EngineHost.Start(index);
    }

    public static void Type(params string[] lines)
    {
        foreach (string line in lines) Scenes.Execute(line);
    }

    /// <summary>What the scripts print while the commands run.</summary>
    public static string Output(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Type(lines); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>A script's own field, private ones included.</summary>
    public static T Get<T>(object script, string field) { return (T)script.GetType().GetField(field, Members).GetValue(script); }

    public static void Set(object script, string field, object value) { script.GetType().GetField(field, Members).SetValue(script, value); }

    /// <summary>A script's own method, private ones included.</summary>
    public static object Call(object script, string method, params object[] args) { return script.GetType().GetMethod(method, Members).Invoke(script, args); }
}
