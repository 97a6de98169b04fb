using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game's scripts: sets the player's paths and device, registers the
/// scenes, loads MainMenu, then runs one command a line from standard input.
/// </summary>
static class Program
{
    /// <summary>The bundled database's version (DBVersion in ManiobrasRIPAFREE.sql).</summary>
    public const int BundledDatabaseVersion = 2;

    static int Main(string[] args)
    {
        string data = "persistentData", lang = "en";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--lang" && i + 1 < args.Length) lang = args[++i];
            else
            {
                Console.Error.WriteLine("usage: Host [--data DIR] [--lang en|es]");
                return 2;
            }
        }
        Directory.CreateDirectory(data);
        Application.persistentDataPath = Path.GetFullPath(data);
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Application.systemLanguage = lang == "es" ? SystemLanguage.Spanish : SystemLanguage.English;
        Application.version = "1.0";
        Screen.width = 1920;
        Screen.height = 1080;

        SceneBuilders.Register();
        Engine.LoadScene(Scenes.MainMenu.ToString());
        Engine.Frame(Commands.FrameTime);

        var commands = new Commands();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            if (!commands.Run(line)) break;
        return 0;
    }
}
