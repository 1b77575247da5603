/*
 * Takes a temp file name from TempProvider.Current on construction and deletes that file on
 * Dispose if it exists.
 */
using System;
using System.IO;
using ObmeMex.Domain.Ambient;

namespace ObmeMex.Domain.Helpers
{
    /// <summary>
    /// Временный файл в папке TempProvider.Current; удаляется при Dispose.
    /// </summary>
    public class TempFile : IDisposable
    {
        public TempFile()
        {
            FullFileName = TempProvider.Current.GetTempFileName();
        }

        public string FullFileName { get; private set; }

        public void Dispose()
        {
            // IO and access errors while deleting are swallowed, so Dispose does not throw for
            // them and the file may be left behind.
            try
            {
                if (File.Exists(FullFileName))
                    File.Delete(FullFileName);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
