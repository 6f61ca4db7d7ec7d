/*
 * Runs one motion search on the first unit listed in the unit file and prints each clip, progress
 * step and error as its callback arrives. It builds the grid from the arguments, initializes the
 * SDK and the unit, then starts the search and blocks until the complete or error callback fires
 * or 60 s pass. The exit code is 0 only when the search completed and the unit was uninitialized
 * successfully.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CybeRix.CSharpWrapper;
using CybeRix.CSharpWrapper.VideoSearch;
using CybeRix.CSharpWrapper.VideoSearch.Arguments;

namespace HostExample
{
    // `search`: a motion search through 009's IntellexVideoRecorderManager on the DVR stand-in, whose units come from
    // the file CYBERIX_UNIT_FILE names (default: CybeRix.unit.txt beside this program); its first unit is searched.
    static class SearchCommand
    {
        public static int Run(string[] args)
        {
            string file = Environment.GetEnvironmentVariable("CYBERIX_UNIT_FILE") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CybeRix.unit.txt");
            Environment.SetEnvironmentVariable("CYBERIX_UNIT_FILE", file);
            // Takes the first line starting with 'unit ', split on single spaces into word,
            // address, port, user and password; First throws if there is none.
            string[] unit = File.ReadLines(file).First(l => l.StartsWith("unit ")).Split(' ');
            // A size such as 3x2 gives a grid 3 cells wide and 2 high; without a fourth argument
            // it is 4x4.
            string[] size = (args.Length > 3 ? args[3] : "4x4").Split('x');
            var grid = new GridRegionCollection<bool>(int.Parse(size[0]), int.Parse(size[1]));
            // With fewer than five arguments every cell is selected; otherwise all start cleared
            // and only the listed cells are set.
            for (int c = 0; c < grid.GridRegionWidth; c++)
                for (int r = 0; r < grid.GridRegionHeight; r++)
                    grid[c, r] = args.Length < 5;
            // Cells are given as column,row pairs joined by semicolons, for example 0,0;2,1
            // selects two cells.
            foreach (string[] cell in args.Skip(4).SelectMany(a => a.Split(';')).Select(a => a.Split(',')))
                grid[int.Parse(cell[0]), int.Parse(cell[1])] = true;

            var done = new ManualResetEvent(false);
            // Both the error and the complete callbacks release the wait, so this flag tells a
            // finished search from a failed one.
            bool completed = false;
            // FROM and TO are used only together, when at least three arguments are given; the
            // camera index defaults to 1.
            var search = new MotionDetectionSearchArgs
            {
                UnitInfo = new CybeRixCSharpWrapper.VELNERIO_UNIT_INFO { szIP = unit[1], usPort = ushort.Parse(unit[2]), szUserName = unit[3], szPassword = unit[4] },
                CameraIndexList = new[] { args.Length > 0 ? int.Parse(args[0]) : 1 },
                StartTime = args.Length > 2 ? args[1] : "2026-12-18T00:00:00Z",
                EndTime = args.Length > 2 ? args[2] : "2026-12-19T00:00:00Z",
                DurationTime = 0, MotionSensitivity = 5, GridRegion = grid, SearchId = 1,
                ClipFound = (o, e) => Console.WriteLine("clip found: camera {0}, {1} .. {2}", e.CameraIndex, e.UtcStartDateTime, e.UtcEndDateTime),
                ProgressCallback = (o, e) => Console.WriteLine("progress: {0}%", e.Value),
                ErrorCallback = (o, e) => { Console.WriteLine("error: " + e.Exception.Message); done.Set(); },
                CompleteCallback = (o, e) => { Console.WriteLine("search {0} complete", e.SearchId); completed = true; done.Set(); },
            };
            Console.WriteLine("searching camera {0} of {1}:{2}, {3} .. {4}, {5}x{6} grid", search.CameraIndexList[0], unit[1], unit[2],
                search.StartTime, search.EndTime, grid.GridRegionWidth, grid.GridRegionHeight);
            using (new CybeRixCSharpWrapper.SDKInitializeManager(1000, "", 0))
            {
                int rc = CybeRixCSharpWrapper.UnitInitialize(ref search.UnitInfo);
                if (rc == CybeRixCSharpWrapper.VELNERIO_SUCCESS_OPERATION)
                {
                    var manager = new IntellexVideoRecorderManager();
                    rc = manager.ExecuteMotionDetectionSearch(search);
                    // A positive result means the search was started; a timeout or error callback
                    // then yields -1, and only completion leads to uninitializing the unit.
                    if (rc > 0)
                        rc = done.WaitOne(60000) && completed ? CybeRixCSharpWrapper.UnitUnInitialize(ref search.UnitInfo) : -1;
                    // Keeps the manager reachable until the wait is over, while its callbacks may
                    // still run.
                    GC.KeepAlive(manager);
                }
                if (rc != CybeRixCSharpWrapper.VELNERIO_SUCCESS_OPERATION)
                    Console.Error.WriteLine("search failed: " + rc);
                return rc == CybeRixCSharpWrapper.VELNERIO_SUCCESS_OPERATION ? 0 : 1;
            }
        }
    }
}
