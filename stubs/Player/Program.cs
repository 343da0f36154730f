// Stand-in for the engine's host (the player that runs the scene on a phone, not available here):
// runs frames at the app's frame rate and one typed command a line between frames.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project stubs/Player [-- --ip HOST:PORT/S/]
        /// </summary>
        public static int Main(string[] args)
        {
            int ip = Array.IndexOf(args, "--ip");
            Host host = new Host(Console.Out);
            host.Boot(ip >= 0 ? args[ip + 1] : null, Path.Combine(Path.GetTempPath(), "player-data"));
            BlockingCollection<string> lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            Console.WriteLine("commands: show | type PATH TEXT | click PATH | back | swipe left|right | drag PATH down|up AMOUNT | page URL | open URL | wait FRAMES | quit");
            while (!lines.IsCompleted)
            {
                host.Wait(1);
                string command;
                if (!lines.TryTake(out command))
                    continue;
                try
                {
                    if (!host.Do(command))
                        break;
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
            return 0;
        }
    }
}
