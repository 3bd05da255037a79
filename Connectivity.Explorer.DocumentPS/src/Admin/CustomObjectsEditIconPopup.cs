/*
 * Shows one icon at four sizes (128, 64, 32 and 16 pixels) in the picture boxes the designer part
 * lays out. Each SetIcons overload fills all four boxes, either from the subtype's own images or
 * by scaling an Icon through sizeIcon.
 */
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	public partial class CustomObjectsEditIconPopup : System.Windows.Forms.Form
	{
		public CustomObjectsEditIconPopup()
		{
			InitializeComponent();
		}

		public void SetIcons(CustomEntitySubtype ent)
		{
			pictureBox_128.Image = ent.GetImage(128, 128);
			pictureBox_64.Image = ent.GetImage(64, 64);
			pictureBox_32.Image = ent.GetImage(32, 32);
			pictureBox_16.Image = ent.GetImage(16, 16);
		}

		public void SetIcons(Icon icon)
		{
			pictureBox_128.Image = sizeIcon(128, 128, icon);
			pictureBox_64.Image = sizeIcon(64, 64, icon);
			pictureBox_32.Image = sizeIcon(32, 32, icon);
			pictureBox_16.Image = sizeIcon(16, 16, icon);
		}

		public void SetIcons(string path)
		{
			// The loaded icon is disposed when the block ends, and the boxes keep the images that
			// sizeIcon returns.
			using (Icon icon = new Icon(path))
			{
				pictureBox_128.Image = sizeIcon(128, 128, icon);
				pictureBox_64.Image = sizeIcon(64, 64, icon);
				pictureBox_32.Image = sizeIcon(32, 32, icon);
				pictureBox_16.Image = sizeIcon(16, 16, icon);
			}
		}

		public Image sizeIcon(int width, int height, Icon icon)
		{
			Image i = null ;
			// The new Icon takes the icon's image closest to the requested size, which may not
			// match it exactly.
			using (Icon newIcon = new Icon(icon, width, height))
			{
				Image img = newIcon.ToBitmap();
				// If a 64 by 64 request yields a 48 by 48 bitmap, that bitmap is redrawn onto a
				// transparent 64 by 64 canvas.
				if (img.Height != height || img.Width != width)
				{
					Image thumb = new Bitmap(width, height, img.PixelFormat);
					using (Graphics g = Graphics.FromImage(thumb))
					{
						g.Clear(Color.Transparent);
						g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
						g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
						g.DrawImage(img, 0, 0, width, height);
					}

					i = thumb;
				}
				else
				{
					i = img;
				}
			}

			return i;
		}
	}
}
