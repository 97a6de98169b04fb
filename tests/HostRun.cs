using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host in its own process, as a player would: a data folder, a device language and the
/// commands on standard input; gives back what it printed.
/// </summary>
static class HostRun
{
    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Run(string data, string commands, string lang = "en") => RunWithLog(data, commands, lang).output;

    public static (string output, string log) RunWithLog(string data, string commands, string lang = "en")
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            WorkingDirectory = data,
        };
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--data", data, "--lang", lang })
            start.ArgumentList.Add(a);
        using Process p = Process.Start(start);
        var log = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        Assert.True(p.WaitForExit(120000), "the host did not finish");
        return (output, log.Result);
    }

    /// <summary>Reads one value from the data folder's database.</summary>
    public static object Query(string data, string sql)
    {
        using var c = new SqliteConnection("Data Source=" + Path.Combine(data, "ManiobrasRIPAFREE.db") + ";Pooling=False");
        c.Open();
        using SqliteCommand cmd = c.CreateCommand();
        cmd.CommandText = sql;
        return cmd.ExecuteScalar();
    }
}
