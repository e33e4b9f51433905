// Starts the game and reads the player's commands from standard input, one a line.
using System;
using System.IO;

public static class Program
{
    /// <summary>
    /// Options are read in pairs. An unknown option prints usage and returns 2, a non-numeric value
    /// throws, and a last option without a value is skipped because the loop needs i + 1 inside
    /// args.
    /// </summary>
    public static int Main(string[] args)
    {
        // Defaults are a folder under the temp path, version code 43 and seed 1.
        string data = Path.Combine(Path.GetTempPath(), "piano-tiles-data");
        int versionCode = 43, seed = 1;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data":
                    data = args[i + 1];
                    break;
                case "--version-code":
                    versionCode = int.Parse(args[i + 1]);
                    break;
                case "--seed":
                    seed = int.Parse(args[i + 1]);
                    break;
                default:
                    Console.Error.WriteLine("usage: example [--data DIR] [--version-code N] [--seed N]");
                    return 2;
            }
        }
        Host.Boot(data, versionCode, seed);
        string line;
        // Reads until input ends or Execute returns false, then exits with 0.
        while ((line = Console.ReadLine()) != null && Host.Execute(line))
        {
        }
        return 0;
    }
}
