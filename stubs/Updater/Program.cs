// Stand-in for Updater.exe, the self-update helper that PageStartPresenter writes to Update.tmp (with its zip
// library Ionic.Zip.CF.dll) and starts as:  Updater.exe <pid> "<update.zip>" "<program folder>" /k+ "<ObmeMex.exe>"
// It waits for the program (process <pid>) to exit, unpacks update.zip over the program folder, deletes update.zip
// once unpacked (/k+; /k- keeps it) and starts the program again.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Ionic.Zip;

namespace Updater
{
    public static class Program
    {
        private static readonly TimeSpan ExitTimeout = TimeSpan.FromSeconds(60);

        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: Updater.exe <pid> <update.zip> <folder> [/k+|/k-] [<program>]");
                return 2;
            }

            int pid;
            var zipFile = args[1];
            var folder = args[2];
            var deleteZip = false;
            string program = null;
            for (var i = 3; i < args.Length; i++)
            {
                if (args[i] == "/k+") deleteZip = true;
                else if (args[i] == "/k-") deleteZip = false;
                else program = args[i];
            }

            if (int.TryParse(args[0], out pid))
                WaitForExit(pid);

            var result = 0;
            try
            {
                using (var zip = ZipFile.Read(zipFile))
                {
                    zip.ExtractAll(folder, ExtractExistingFileAction.OverwriteSilently);
                }
                if (deleteZip)
                    File.Delete(zipFile);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Обновление не установлено: " + ex.Message);
                result = 1;
            }

            if (program != null)
            {
                try
                {
                    Process.Start(new ProcessStartInfo(program) { WorkingDirectory = folder, UseShellExecute = false });
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Программа не запущена: " + ex.Message);
                    result = 1;
                }
            }
            return result;
        }

        private static void WaitForExit(int pid)
        {
            try
            {
                using (var process = Process.GetProcessById(pid))
                {
                    // Mono's WaitForExit does not wait for a process that is not its child: poll instead.
                    var deadline = DateTime.UtcNow + ExitTimeout;
                    while (!process.HasExited && DateTime.UtcNow < deadline)
                        Thread.Sleep(200);
                }
            }
            catch (ArgumentException)
            {
                // The program has already exited.
            }
            catch (InvalidOperationException)
            {
                // The program has already exited.
            }
        }
    }
}
