// The host's entry: `Host [--save DIR]` starts the game and reads commands, one a line, from standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Keeps the game's frames running on the main thread while the player's commands come in on a
/// second thread.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int i = Array.IndexOf(args, "--save");
        Application.persistentDataPath = System.IO.Path.GetFullPath(i >= 0 ? args[i + 1] : "save");
        var commands = new BlockingCollection<string>();
        // Console.ReadLine blocks, so a background thread feeds the queue and the main loop never
        // waits on input; being a background thread, it does not hold the process open when the
        // loop ends.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            // Marks the end of input, so IsCompleted turns true once the queue is drained and the
            // loop stops.
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        var host = new GameHost();
        host.Start();
        while (true)
        {
            string line;
            // TryTake does not wait: when no command is pending, the loop runs one frame instead,
            // so game time goes on between commands.
            if (commands.TryTake(out line))
            {
                Console.WriteLine("> " + line);
                if (!host.Execute(line)) break;
            }
            else if (commands.IsCompleted) break;
            else host.Step();
        }
        // Scripts get OnApplicationQuit once, whichever way the loop ended.
        EngineStandIn.SendToAll("OnApplicationQuit");
    }
}
