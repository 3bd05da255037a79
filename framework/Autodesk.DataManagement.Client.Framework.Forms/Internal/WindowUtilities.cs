using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms.Internal
{
    public static class WindowUtilities
    {
        /// <summary> The image at the scale (1.0 keeps its size). </summary>
        public static Image ScaleImage(Image image, double scale)
        {
            if (image == null || scale == 1.0)
                return image;
            return new Bitmap(image, new Size((int)(image.Width * scale), (int)(image.Height * scale)));
        }

        /// <summary> Scales the button's image to the screen's DPI (96 is 100%); the button keeps its size. </summary>
        public static void ScaleButtonImage(Button button)
        {
            if (button.Image == null)
                return;
            float scale;
            using (Graphics graphics = button.CreateGraphics())
                scale = graphics.DpiX / 96f;
            if (scale == 1f)
                return;
            Size size = new Size((int)(button.Image.Width * scale), (int)(button.Image.Height * scale));
            button.Image = new Bitmap(button.Image, size);
        }
    }
}
