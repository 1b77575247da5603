using System.IO;

namespace ObmeMex.Helpers
{
    /// <summary>
    /// The files the program carries inside itself for the self-update: Updater.exe and its zip library
    /// Ionic.Zip.CF.dll (embedded under these names), which PageStartPresenter writes to Update.tmp.
    /// </summary>
    public static class StaticResources
    {
        public static Stream GetUpdaterStream()
        {
            return GetStream("Updater.exe");
        }

        public static Stream GetIonicZipStream()
        {
            return GetStream("Ionic.Zip.CF.dll");
        }

        private static Stream GetStream(string name)
        {
            var stream = typeof(StaticResources).Assembly.GetManifestResourceStream(name);
            if (stream == null)
                throw new FileNotFoundException("В программе нет ресурса '" + name + "'.", name);
            return stream;
        }
    }
}
