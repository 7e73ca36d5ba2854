// Starts the host in a fresh data folder and drives it with its own commands, as a player would.
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static StringWriter output;

    public static string DataDir { get; private set; }

    public static void Start(bool defaultUser = false, string dataDir = null)
    {
        DataDir = dataDir ?? Directory.CreateTempSubdirectory("game").FullName;
        output = new StringWriter();
        GameHost.Out = output;
        GameHost.Start(DataDir, 1, defaultUser);
    }

    // Runs the commands and returns what they printed.
    public static string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string c in commands) Commands.Run(c);
        Assert.Empty(Engine.Exceptions); // a script exception is a fault, as it would be in the player's log
        return output.ToString();
    }

    public static T Find<T>(string path) { return Commands.Find(path).GetComponent<T>(); }
    public static string Text(string path) { return Find<UILabel>(path).text; }
}
