using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example as a player would: a fresh process of the game with the start object and a save
/// folder, the commands on standard input. Returns what `show` printed; the log goes to Log.
/// </summary>
public class Play
{
    public string Output, Log;
    public readonly string Data;

    public Play(string data = null)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    }

    // In-process tests find the game's Assets and data from the repo, as the example does, and save
    // to a folder of their own.
    [ModuleInitializer]
    internal static void RunFromRepo()
    {
        Directory.SetCurrentDirectory(Repo);
        UnityEngine.Application.persistentDataPath = new Play().Data;
    }

    public static string Repo => Path.GetDirectoryName(TestsFolder());

    static string TestsFolder([CallerFilePath] string file = "") => Path.GetDirectoryName(file);

    public Play Run(string script, string start = "Main")
    {
        var info = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = Repo,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        foreach (string a in new[] { "exec", Path.Combine(AppContext.BaseDirectory, "Example.dll"), start, "--data", Data })
            info.ArgumentList.Add(a);
        using Process p = Process.Start(info);
        var log = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(script);
        p.StandardInput.Close();
        Output = p.StandardOutput.ReadToEnd();
        Log = log.Result;
        p.WaitForExit();
        Assert.True(p.ExitCode == 0, Log);
        return this;
    }
}
