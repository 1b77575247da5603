// The program's resources: the button images that ImageProvider loads (bigClicked ... uncheck), kept as PNG files
// in Images/ and embedded as "ObmeMex.Properties.Images.<name>.png". The images are blank placeholders.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ObmeMex.Properties
{
    internal class Resources
    {
        private const string ImagePrefix = "ObmeMex.Properties.Images.";

        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = new ImageResourceManager();
                return _resourceManager;
            }
        }

        /// <summary>Gives the embedded PNG of a name as a Bitmap, or null when there is none.</summary>
        private class ImageResourceManager : ResourceManager
        {
            public override object GetObject(string name)
            {
                return GetObject(name, null);
            }

            public override object GetObject(string name, CultureInfo culture)
            {
                // The name gets the prefix and a ".png" suffix, so "uncheck" is looked up as
                // "ObmeMex.Properties.Images.uncheck.png".
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream(ImagePrefix + name + ".png"))
                {
                    // An unknown name yields null rather than an exception, so callers must check
                    // the result.
                    if (stream == null) return null;
                    using (var image = Image.FromStream(stream))
                    {
                        // Copies into a new Bitmap because an image from Image.FromStream needs
                        // its stream kept open; the copy survives disposing both the stream and
                        // the image.
                        return new Bitmap(image);
                    }
                }
            }
        }
    }
}
