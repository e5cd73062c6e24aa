// The start: plays the host's part. It builds the scenes from the scripts, loads the scene named on
// the command line (0 when none), then reads one command a line from standard input and prints a
// status line after each.
using System;
using UnityEngine;

Scenes.Register();
EngineHost.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
Console.WriteLine(Scenes.Status());
string line;
while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0) continue;
    Scenes.Execute(line);
    Console.WriteLine(Scenes.Status());
}
