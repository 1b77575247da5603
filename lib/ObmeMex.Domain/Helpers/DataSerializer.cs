using System;
using System.IO;

namespace ObmeMex.Domain.Helpers
{
    /// <summary>
    /// Данные документа для отправки: пишутся действием в поток при первом обращении во временный файл,
    /// который удаляется при Dispose.
    /// </summary>
    public class DataSerializer : IDisposable
    {
        private readonly Action<Stream> _write;
        private TempFile _file;

        public DataSerializer(Action<Stream> write)
        {
            if (write == null) throw new ArgumentNullException("write");
            _write = write;
        }

        /// <summary>Открывает записанные данные на чтение.</summary>
        public Stream OpenRead()
        {
            if (_file == null)
            {
                var file = new TempFile();
                try
                {
                    using (var stream = File.Create(file.FullFileName))
                    {
                        _write(stream);
                    }
                }
                catch
                {
                    file.Dispose();
                    throw;
                }
                _file = file;
            }
            return File.OpenRead(_file.FullFileName);
        }

        public void Dispose()
        {
            if (_file != null)
            {
                _file.Dispose();
                _file = null;
            }
        }
    }
}
