using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using COObjects = Connectivity.Explorer.ChangeOrderObjects;
using COService = Connectivity.Services.ChangeOrder;
namespace Connectivity.Explorer.Document
{
	/// <summary>
	/// Tab page that hosts an add-in user control for a selected change order and forwards
	/// selection changes to it through the dispatcher.
	/// </summary>
	public class CommandExtensionChangeOrderTabPageControl : TabPageControl
	{
        private string mId;
        private string mLabel;
        private ICommandExtensionTabEventDispatcher mEventDispatcher;
        private UserControl mUserControlInstance = null;
		public CommandExtensionChangeOrderTabPageControl ( string id, string label, System.Type userControlType, ICommandExtensionTabEventDispatcher dispatcher )
		{
			mId = id;
			mEventDispatcher = dispatcher;
			mLabel = label;

			// Create user control from type
			try
			{
				// Get + configure user control
				mUserControlInstance = Activator.CreateInstance ( userControlType ) as UserControl;
				this.Controls.Add ( mUserControlInstance );

				// Suspend form layouts
				this.SuspendLayout ();
				this.Dock = DockStyle.Fill;
				// Sizing is done by hand rather than docking the child, so the resize handler must
				// keep the child matched to the page.
				mUserControlInstance.Size = this.Size;

				this.Resize += new System.EventHandler ( this.FileDetailTabHost_Resize );

				// Resume form layouts
				this.ResumeLayout ( );
			}
			catch {}
		} // End of constructor

		/// <summary>
		/// Used to position the user control into the panel.
		/// </summary>
		private void FileDetailTabHost_Resize(object sender, System.EventArgs e)
		{	
			// Assumes construction succeeded; a null instance here throws on every resize.
			mUserControlInstance.Size = this.Size;
		} // End of FileDetailTabHost_Resize

		public void Populate(COService.ChangeOrder selectedObject)
		{
			COObjects.ChangeOrderExplorerObject explorerObj = new COObjects.ChangeOrderExplorerObject(selectedObject);
			// Each selection is wrapped in a new explorer object; the id tells the dispatcher
			// which tab's control receives it.
			mEventDispatcher.SendSelectionChanged(mId, mUserControlInstance, explorerObj);
		} //Enf of Populate

        public override string Label { get { return mLabel; } }
        public override string HelpContext { get { return "Version"; } }
		
    }
}
