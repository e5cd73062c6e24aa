using System;
using System.IO;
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
}
