/*
 * Runs the game from the console. It reads the options and points the persistent data path at a
 * folder, which is .towtruck in the user profile unless --data names one. It registers the prefabs
 * and both scenes once, loads Menu, then passes each typed line to Commands until "quit" or the
 * end of input. On the way out it calls OnApplicationQuit on each behaviour found that has one.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host: registers the scenes and prefabs, starts the Menu scene and plays from typed
/// commands, one a line, until "quit" or the input's end.
/// </summary>
public static class Program
{
    /// <summary>
    /// Makes Register do its work only on the first call.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered)
        {
            return;
        }
        registered = true;
        Prefabs.Register();
        Host.RegisterScene("Menu", MenuScene.Build);
        Host.RegisterScene("Game", GameScene.Build);
    }

    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".towtruck");
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--data":
                    // Takes the next argument as the value and moves i past it, so it is not read
                    // as an option.
                    data = args[++i];
                    break;
                case "--id":
                    Application.identifier = args[++i];
                    break;
                case "--debug":
                    Debug.isDebugBuild = true;
                    break;
                default:
                    Console.WriteLine("Usage: Example [--data DIR] [--id BUNDLE_ID] [--debug]");
                    // Any other argument stops the run with exit code 2, before the folder is
                    // made.
                    return 2;
            }
        }
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        Register();
        Host.LoadScene("Menu");
        Host.Run(0.1f);
        Console.WriteLine(Commands.Run("show Helper(Clone)"));
        Console.WriteLine("Commands: " + Commands.Help);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var output = Commands.Run(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            var quit = behaviour.GetType().GetMethod("OnApplicationQuit", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (quit != null)
            {
                quit.Invoke(behaviour, null);
            }
        }
        return 0;
    }
}
