// Stand-in for the game's login and game servers: starts both on 127.0.0.1 and runs until stopped.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>Used when no src/Resources/Config/GameConfig.txt names the login port.</summary>
    private const int kDefaultLoginPort = 8083;

    public static int Main(string[] args)
    {
        int loginPort = ReadConfigPort();
        // The gate listens on the next port; its number goes to the client in the login reply.
        Server server = Server.Start(loginPort, loginPort + 1);
        Console.WriteLine("login server on 127.0.0.1:{0}, gate on 127.0.0.1:{1}", server.LoginPort, server.GatePort);
        // --guide-done: the new player has finished the guide, so the game leaves him in the main city.
        if (Array.IndexOf(args, "--guide-done") >= 0)
            server.State.FinishGuide();
        // --guide-attack-done: the new player has finished the guide's first three chapters, up to its attack.
        else if (Array.IndexOf(args, "--guide-attack-done") >= 0)
            server.State.FinishGuideAttack();

        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
        stop.WaitOne();
        server.Stop();
        return 0;
    }

    /// <summary>
    /// The client's src/Resources, found by walking up from the current folder to the one that holds src/: the
    /// tables and GameConfig the server reads, in the client's language setting (Chinese, the default).
    /// </summary>
    private static int ReadConfigPort()
    {
        for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
        {
            string resources = Path.Combine(dir.FullName, "src", "Resources");
            if (File.Exists(Path.Combine(resources, "Config", "GameConfig.txt")))
            {
                EngineHost.ResourcesRoot = resources;
                PlayerPrefs.SetString("language", ELanguage.CHINESE.ToString());
                GlobalConfig config = Common.Base.Singleton<GlobalConfig>.GetInstance();
                config.InitGlobalConfigs();
                return config.LoginServerPort;
            }
        }
        return kDefaultLoginPort;
    }
}
