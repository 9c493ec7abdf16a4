using System.Windows.Forms;

namespace QuareZo.ProgressBar
{
    public static class Progress
    {
        /// <summary>
        /// The progress window on screen, if any.
        /// </summary>
        public static Form Window { get; set; }

        /// <summary>
        /// Closes the progress window; does nothing when none is shown.
        /// </summary>
        public static void Hide()
        {
            if (Window != null)
            {
                Window.Close();
                Window = null;
            }
        }
    }
}
