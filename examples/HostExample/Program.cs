/*
 * Dispatches on the first argument to one of the four subcommands, passing them the arguments
 * after it, and returns the subcommand's exit code. No argument or an unknown command prints the
 * full usage text and returns 2.
 */
using System;
using System.IO;
using System.Linq;

namespace HostExample
{
    // Does the host program's part for each plug-in part, one subcommand a part.
    public static class Program
    {
        public static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "";
            // With no arguments, rest is the empty args array itself, so a subcommand never
            // receives its own name.
            string[] rest = args.Length > 0 ? new ArraySegment<string>(args, 1, args.Length - 1).ToArray() : args;
            // the recorders the recorder SDK stand-in answers for (driver and client)
            Environment.SetEnvironmentVariable("CALRANIA_SDK_STANDIN", Environment.GetEnvironmentVariable("CALRANIA_SDK_STANDIN") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalraNia.recorders.txt"));
            switch (command)
            {
                case "options": return OptionsCommand.Run(rest);
                case "search": return SearchCommand.Run(rest);
                case "driver": return DriverCommand.Run(rest);
                case "client": return ClientCommand.Run(rest);
                default:
                    Console.Error.WriteLine("usage: HostExample driver [ADDRESS PORT USER PASSWORD] | client [IP] | search [CAMERA [FROM TO [WxH [CELLS]]]]"
                        + " | options get KEY [DEFAULT] | options set KEY VALUE | options clips");
                    return 2;
            }
        }
    }
}
