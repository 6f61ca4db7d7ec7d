/*
 * Maps options get, set and clips onto Utility calls and prints their results; any other argument
 * shape prints usage and returns 2, otherwise 0.
 */
using System;
using DorraRaUtilities;

namespace HostExample
{
    // `options`: reads and writes the options file through 006's Utility.
    static class OptionsCommand
    {
        public static int Run(string[] args)
        {
            // Without a third argument, get passes an empty string as the default value.
            if (args.Length >= 2 && args[0] == "get")
                Console.WriteLine(Utility.GetKeyValue(args[1], args.Length > 2 ? args[2] : ""));
            else if (args.Length == 3 && args[0] == "set")
                Utility.SetKeyValue(args[1], args[2]);
            else if (args.Length == 1 && args[0] == "clips")
                Console.WriteLine(Utility.CreateClipsTempFolderPath());
            else
            {
                Console.Error.WriteLine("usage: options get KEY [DEFAULT] | options set KEY VALUE | options clips");
                return 2;
            }
            return 0;
        }
    }
}
