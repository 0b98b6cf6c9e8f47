// The game's scenes in build order, each with its builder. VersionManager loads index 0 to start again and counts
// every scene above index 1 (init, login) as in the game; the main city and defence fight scene names come from
// Config/GameConfig.txt, as GlobalConfig reads them.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public const string First = "init";

        public static void Register(string gameConfigFile)
        {
            Dictionary<string, string> config = ReadConfig(gameConfigFile);
            // The build's scene list, the first scene at index 0.
            EngineHost.ClearScenes();
            EngineHost.RegisterScene(First, StartScenes.Init);
            EngineHost.RegisterScene("login", StartScenes.Login);
            EngineHost.RegisterScene("loading", StartScenes.Loading);
            EngineHost.RegisterScene(config["MainSceneName"], CityScenes.City);
            EngineHost.RegisterScene("map", CityScenes.Map);
            EngineHost.RegisterScene(config["MainBaseDefenseFigntSceneName"], FightScenes.Fight);
            // The scene that the mapid table names for the bosses' maps.
            EngineHost.RegisterScene("fight_base_grassland", FightScenes.Fight);
        }

        static Dictionary<string, string> ReadConfig(string file)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.StartsWith("/"))
                    result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return result;
        }
    }
}
