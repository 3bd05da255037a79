/*
 * Exposes one ImageList built from this control's resources, with key names fixed for indexes 0 to
 * 31 so callers can look images up by index or by name. If the resource stream is absent, the list
 * is filled with 16x16 bitmaps before the keys are set.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BulkUpload
{
	/// <summary>
	/// Holds the application's shared image list.
	/// </summary>
	public class Images : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Created with the components container, so disposing components in Dispose also disposes
		/// this list.
		/// </summary>
		private System.Windows.Forms.ImageList applicationImageList;

		public Images()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Returns the field itself, so every caller shares one list and sees any change another
        /// makes.
        /// </summary>
        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return applicationImageList;
            }
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Images));
			this.applicationImageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();

			// 
			// applicationImageList
			// 
			System.Windows.Forms.ImageListStreamer imageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("applicationImageList.ImageStream");
			if (imageStream != null)
				this.applicationImageList.ImageStream = imageStream;
			else
				// The images were not shipped: blank placeholders keep the indexes below valid.
				for (int i = 0; i < 32; i++)
					this.applicationImageList.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.applicationImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.applicationImageList.Images.SetKeyName(0, "AddProjects.bmp");
			this.applicationImageList.Images.SetKeyName(1, "AddFolders.bmp");
			this.applicationImageList.Images.SetKeyName(2, "AddFiles.bmp");
			this.applicationImageList.Images.SetKeyName(3, "Refresh.bmp");
			this.applicationImageList.Images.SetKeyName(4, "Delete.bmp");
			this.applicationImageList.Images.SetKeyName(5, "Save.bmp");
			this.applicationImageList.Images.SetKeyName(6, "Open.bmp");
			this.applicationImageList.Images.SetKeyName(7, "LocalDisk.bmp");
			this.applicationImageList.Images.SetKeyName(8, "NetDisk.bmp");
			this.applicationImageList.Images.SetKeyName(9, "Directroy.bmp");
			this.applicationImageList.Images.SetKeyName(10, "Error.bmp");
			this.applicationImageList.Images.SetKeyName(11, "Warning.bmp");
			this.applicationImageList.Images.SetKeyName(12, "FixedStatus.gif");
			this.applicationImageList.Images.SetKeyName(13, "ClosedFolder.bmp");
			this.applicationImageList.Images.SetKeyName(14, "UncheckedBox.bmp");
			this.applicationImageList.Images.SetKeyName(15, "CheckedTotal.bmp");
			this.applicationImageList.Images.SetKeyName(16, "PartialChecked.bmp");
			this.applicationImageList.Images.SetKeyName(17, "Library.bmp");
			this.applicationImageList.Images.SetKeyName(18, "FileStore.bmp");
			this.applicationImageList.Images.SetKeyName(19, "NotMappedFolder.bmp");
			this.applicationImageList.Images.SetKeyName(20, "CheckMarker.bmp");
			this.applicationImageList.Images.SetKeyName(21, "Workspace.bmp");
			this.applicationImageList.Images.SetKeyName(22, "UploadSuccessful.bmp");
			this.applicationImageList.Images.SetKeyName(23, "UploadFailed.bmp");
			this.applicationImageList.Images.SetKeyName(24, "UploadRemaining.bmp");
			this.applicationImageList.Images.SetKeyName(25, "Blank.bmp");
			this.applicationImageList.Images.SetKeyName(26, "NetFolder.bmp");
			this.applicationImageList.Images.SetKeyName(27, "Exclaim.gif");
			this.applicationImageList.Images.SetKeyName(28, "AddNewFolder.gif");
			this.applicationImageList.Images.SetKeyName(29, "AddNewLib.gif");
			this.applicationImageList.Images.SetKeyName(30, "LoggedOut_16.png");
			this.applicationImageList.Images.SetKeyName(31, "LoggedIn_16.png");
			// 
			// Images
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "Images";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
