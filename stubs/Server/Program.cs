// Stand-in for the app's back-end (which cannot be had here): the console entry point.
using System;
using System.IO;
using System.Threading;

namespace Server
{
    public static class Program
    {
        /// <summary>
        /// Usage: Server [PORT [DATAFILE]]. Defaults: 8080 and data.json beside the binary.
        /// Serves until the process is killed.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.json");
            BackEnd server = new BackEnd(dataFile, port);
            server.Start();
            Console.WriteLine("listening on http://127.0.0.1:" + port + "/S/ with " + Path.GetFullPath(dataFile));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
