/*
 * Switches a ButtonImg to the large image set for all four visual states and turns image drawing
 * on.
 */
using ObmeMex.Ui.Logic;

namespace ObmeMex.Helpers
{
    public static class ImgButtonExtension
    {
        /// <summary>
        /// Replaces any images the button held before.
        /// </summary>
        public static void SetBigImages(this ButtonImg buttonImg)
        {
            buttonImg.ImageClicked = ImageProvider.GetImage(MobileImages.BigClicked);
            buttonImg.ImageDefault = ImageProvider.GetImage(MobileImages.BigDefault);
            buttonImg.ImageDisabled = ImageProvider.GetImage(MobileImages.BigDisabled);
            buttonImg.ImageFocused = ImageProvider.GetImage(MobileImages.BigFocused);
            buttonImg.UseImages = true;
        }
    }
}
