using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the example as a user does, in a process of its own with its own save folder, and returns what it printed.
/// </summary>
static class Play
{
    public const string Hub = "click MenuManager.PlayOffline; wait 1.5; ";
    public const string Light = "press <Mouse>/leftButton; release <Mouse>/leftButton; ";
    public const string KillCrate = "move 1 0; " + Light + "wait 0.7; " + Light + "wait 0.5; ";

    public static string Output(string commands, string data = null, string reachability = "ReachableViaLocalAreaNetwork")
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["PERSISTENT_DATA_PATH"] = data ?? Folder();
        start.Environment["INTERNET_REACHABILITY"] = reachability;
        using var process = Process.Start(start);
        process.StandardInput.Write(commands.Replace("; ", "\n"));
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    // Each `screen` the commands ask for.
    public static string[] Screens(string commands, string data = null) => Output(commands, data).Split("== ").Skip(1).ToArray();

    public static string Line(string screen, string start) => screen.Split('\n').FirstOrDefault(l => l.StartsWith(start));

    public static string Folder() => Directory.CreateTempSubdirectory().FullName;
}
