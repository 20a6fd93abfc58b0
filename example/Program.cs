using System;
using UnityEngine;

/// <summary>
/// Builds the scene, runs its first frame, then runs one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.RunFrame(Commands.FRAME_TIME);
        var commands = new Commands();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            commands.Run(line);
        }
    }
}
