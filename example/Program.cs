/*
 * Reads the command line into a start name, a data folder and FIELD=VALUE settings, then starts an
 * ExampleHost with them. After that it passes each line of standard input to the host and writes
 * back the reply, until the host reports that it has quit or input ends.
 */
using System;
using System.Collections.Generic;

// dotnet run --project example -- [Main|GARLELIX_Main] [--data DIR] [FIELD=VALUE ...]; commands on standard input (see ExampleHost).
public static class Program
{
    public static int Main(string[] args)
    {
        string start = "Main", data = "save";
        var sceneValues = new List<string>();
        // Any bare argument replaces the start name, so the last one wins; without arguments the
        // start is Main and the data folder is save.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i].Contains('=')) sceneValues.Add(args[i]);
            else start = args[i];
        }
        var host = new ExampleHost();
        host.Start(start, data, sceneValues.ToArray());
        string line;
        while (!host.Quitted && (line = Console.ReadLine()) != null)
            Console.Write(host.Execute(line));
        // This runs both after the host has quit and at the end of input, so Quit is always called
        // before exit.
        host.Quit();
        return 0;
    }
}
