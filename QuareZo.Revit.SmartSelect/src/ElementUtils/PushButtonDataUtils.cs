using System.Drawing;
using Autodesk.Revit.UI;

namespace QuareZo.ElementUtils.PushButtonUtils
{
    public static class PushButtonDataUtils
    {
        /// <summary>
        /// The button data for a menu command, with the command's image and the tooltip given.
        /// </summary>
        public static PushButtonData GetDataFromCreatedMenuItem(Ac.Revit.Menu.Command command, string toolTip)
        {
            return new PushButtonData(command.Name, command.Text, command.AssemblyPath, command.ClassName)
            {
                ToolTip = toolTip,
                Image = command.Image,
                LargeImage = command.Image
            };
        }

        public static void SetBitmapForPusButtonData(PushButtonData data, Bitmap largeImage, Bitmap image)
        {
            data.LargeImage = largeImage;
            data.Image = image;
        }
    }
}
