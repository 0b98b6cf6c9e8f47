// The Player as a console program: starts PlayerHost and passes it the commands typed on standard input, one a line
// (see PlayerHost.cs), until "quit". An optional argument names the Resources folder (default: src/Resources of the
// repository).
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string resources = args.Length > 0 ? args[0] : FindResources();
            if (resources == null || !Directory.Exists(resources))
            {
                Console.Error.WriteLine("Resources folder not found; give it as the first argument.");
                return 1;
            }
            PlayerHost.Start(resources);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line == "quit")
                    break;
                Console.Write(PlayerHost.Run(line));
                Console.Out.Flush();
            }
            // The player's process ends here, as on a device, though the game's socket threads are still running.
            Environment.Exit(0);
            return 0;
        }

        /// <summary>src/Resources of the repository: looked for upwards from the program's folder and the working folder.</summary>
        public static string FindResources()
        {
            foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "src", "Resources");
                    if (Directory.Exists(candidate))
                        return candidate;
                }
            }
            return null;
        }
    }
}
