// Stand-in for the back-office device service (the real one can't be had): a small console program, run under Mono,
// that hosts the terminal's exchange contract IDeviceService (ObmeMex.Dtos.Service, BasicHttpBinding) on 127.0.0.1.
// It builds every file the terminal asks for from the plain text files of its data folder (one CSV per table of the
// terminal's SQLite files, see data/README.txt) with the project's own schema code (ObmeMex.DAL), filtered as asked,
// and keeps every document the terminal sends in its received folder, answering from what it holds.
//   Usage: mono DeviceService.exe <port> [data folder] [received folder]
//   (defaults: "data" and "received" beside DeviceService.exe)
using System;
using System.IO;
using System.Threading;

namespace ObmeMex.DeviceService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("Usage: mono DeviceService.exe <port> [data folder] [received folder]");
                return 2;
            }

            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var dataDirectory = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(baseDirectory, "data"));
            var receivedDirectory = Path.GetFullPath(args.Length > 2 ? args[2] : Path.Combine(baseDirectory, "received"));

            var host = DeviceService.Open(dataDirectory, receivedDirectory, port);
            Console.WriteLine("Device service stand-in listening on {0}", host.BaseAddresses[0]);
            Console.WriteLine("Data: {0}", dataDirectory);
            Console.WriteLine("Received: {0}", receivedDirectory);
            Console.WriteLine("Ctrl+C stops it.");

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
            stop.WaitOne();
            host.Close();
            return 0;
        }
    }
}
