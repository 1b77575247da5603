/*
 * Maps each button and checkbox image kind to a bitmap that is loaded once from the application's
 * embedded resources, and hands those shared bitmaps out by kind.
 */
using System.Collections.Generic;
using System.Drawing;
using ObmeMex.Properties;

namespace ObmeMex.Helpers
{
    public static class ImageProvider
    {
        /// <summary>
        /// Filled during static initialization by resource name, with ten kinds: the big and little
        /// button states plus checked and unchecked. ResourceManager.GetObject yields null for a
        /// name it does not hold, so such an entry would hold null rather than fail.
        /// </summary>
        private static readonly IDictionary<MobileImages, Image> Images = new Dictionary<MobileImages, Image>
                                                                              {
                                                                                  { MobileImages.BigClicked,     (Image) Resources.ResourceManager.GetObject("bigClicked") },
                                                                                  { MobileImages.BigDefault,     (Image) Resources.ResourceManager.GetObject("bigDefault") },
                                                                                  { MobileImages.BigDisabled,    (Image) Resources.ResourceManager.GetObject("bigDisabled") },
                                                                                  { MobileImages.BigFocused,     (Image)Resources.ResourceManager.GetObject("bigFocused") },
                                                                                  { MobileImages.LittleClicked,  (Image) Resources.ResourceManager.GetObject("littleClicked") },
                                                                                  { MobileImages.LittleDefault,  (Image) Resources.ResourceManager.GetObject("littleDefault") },
                                                                                  { MobileImages.LittleDisabled, (Image) Resources.ResourceManager.GetObject("littleDisabled") },
                                                                                  { MobileImages.LittleFocused,  (Image) Resources.ResourceManager.GetObject("littleFocused") },

                                                                                  { MobileImages.Checked,     (Image) Resources.ResourceManager.GetObject("check") },
                                                                                  { MobileImages.Unchecked,     (Image) Resources.ResourceManager.GetObject("uncheck") }
                                                                              };


        /// <summary>
        /// Every call for a kind returns the same cached Image instance, so callers share it and
        /// disposing it would break later users. A kind absent from the table gives null rather
        /// than an exception.
        /// </summary>
        public static Image GetImage(MobileImages mobileImage)
        {
            // The ContainsKey guard keeps the indexer from throwing KeyNotFoundException.
            if (!Images.ContainsKey(mobileImage))
            {
                return null;
            }

            return Images[mobileImage];
        }
    }
}
