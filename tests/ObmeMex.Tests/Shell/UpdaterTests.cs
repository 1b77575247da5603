using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

namespace ObmeMex.Tests.Shell
{
    public class UpdaterTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "obmemex-updater-" + Guid.NewGuid().ToString("N"));

        public UpdaterTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "program"));
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string Program { get { return Path.Combine(_dir, "program"); } }

        private string MakeZip(params string[] namesAndTexts)
        {
            var zip = Path.Combine(_dir, "update.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                for (var i = 0; i < namesAndTexts.Length; i += 2)
                {
                    using (var writer = new StreamWriter(archive.CreateEntry(namesAndTexts[i]).Open(), Encoding.UTF8))
                        writer.Write(namesAndTexts[i + 1]);
                }
            }
            return zip;
        }

        private static string ExitedPid()
        {
            using (var process = Process.Start(new ProcessStartInfo("/bin/true") { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.Id.ToString();
            }
        }

        [Fact]
        public void UnpacksTheUpdateOverTheProgramFolderAndDeletesIt()
        {
            File.WriteAllText(Path.Combine(Program, "ObmeMex.exe.config"), "old");
            File.WriteAllText(Path.Combine(Program, "settings.xml"), "kept");
            var zip = MakeZip("ObmeMex.exe.config", "new", "Db/readme.txt", "sub");

            var result = Updater.Program.Main(new[] { ExitedPid(), zip, Program, "/k+" });

            Assert.Equal(0, result);
            Assert.Equal("new", File.ReadAllText(Path.Combine(Program, "ObmeMex.exe.config")));
            Assert.Equal("sub", File.ReadAllText(Path.Combine(Program, "Db", "readme.txt")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(Program, "settings.xml")));
            Assert.False(File.Exists(zip));
        }

        [Fact]
        public void RefusesAnEntryOutsideTheProgramFolderAndKeepsTheZip()
        {
            var zip = MakeZip("../outside.txt", "bad");

            var result = Updater.Program.Main(new[] { ExitedPid(), zip, Program, "/k+" });

            Assert.Equal(1, result);
            Assert.False(File.Exists(Path.Combine(_dir, "outside.txt")));
            Assert.True(File.Exists(zip));
        }
    }
}
