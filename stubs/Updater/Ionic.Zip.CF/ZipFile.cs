// Stand-in for Ionic.Zip.CF.dll (DotNetZip for the Compact Framework), the zip library that Updater.exe uses and
// that StaticResources hands out beside it: reading a zip file and unpacking it, on System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace Ionic.Zip
{
    public enum ExtractExistingFileAction
    {
        Throw,
        OverwriteSilently
    }

    public class ZipFile : IDisposable
    {
        private readonly ZipArchive _archive;

        private ZipFile(ZipArchive archive)
        {
            _archive = archive;
        }

        public static ZipFile Read(string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            return new ZipFile(new ZipArchive(File.OpenRead(fileName), ZipArchiveMode.Read));
        }

        /// <summary>Unpacks every entry under baseDirectory, keeping the folders of the zip.</summary>
        public void ExtractAll(string baseDirectory, ExtractExistingFileAction action)
        {
            if (baseDirectory == null) throw new ArgumentNullException("baseDirectory");
            var root = Path.GetFullPath(baseDirectory);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;

            foreach (var entry in _archive.Entries)
            {
                var target = Path.GetFullPath(Path.Combine(root, entry.FullName.Replace('\\', '/')));
                if (!target.StartsWith(root, StringComparison.Ordinal))
                    throw new IOException(string.Format("Элемент архива '{0}' лежит вне папки распаковки.", entry.FullName));

                if (entry.Name.Length == 0)
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                entry.ExtractToFile(target, action == ExtractExistingFileAction.OverwriteSilently);
            }
        }

        public void Dispose()
        {
            _archive.Dispose();
        }
    }
}
