using System.Drawing;

namespace QuareZo.Utilities
{
    public static class ImageUtils
    {
        /// <summary>
        /// Draws the badge into the bottom right corner of a copy of the image, and hands back the
        /// copy; the image passed in is left as it was.
        /// </summary>
        public static void AddUpdateImage(ref Image image, Image badge)
        {
            Bitmap copy = new Bitmap(image);
            using (Graphics graphics = Graphics.FromImage(copy))
            {
                graphics.DrawImage(badge, copy.Width - badge.Width, copy.Height - badge.Height, badge.Width, badge.Height);
            }
            image = copy;
        }
    }
}
