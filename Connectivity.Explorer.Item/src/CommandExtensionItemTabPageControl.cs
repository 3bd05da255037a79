using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Tab page that hosts an add-in user control for a selected item revision and forwards
    /// selection changes to it through the dispatcher.
    /// </summary>
    public class CommandExtensionItemTabPageControl : TabPageControl
    {
        private string mId;
        private string mLabel;
        private ICommandExtensionTabEventDispatcher mEventDispatcher;
        private UserControl mUserControlInstance = null;

        public CommandExtensionItemTabPageControl(string id, string label, System.Type userControlType, ICommandExtensionTabEventDispatcher dispatcher)
        {
            mId = id;
            mEventDispatcher = dispatcher;
            mLabel = label;

            try
            {
                mUserControlInstance = Activator.CreateInstance(userControlType) as UserControl;
                this.Controls.Add(mUserControlInstance);

                this.SuspendLayout();
                this.Dock = DockStyle.Fill;
                mUserControlInstance.Size = this.Size;
                this.Resize += new System.EventHandler(this.ItemDetailTabHost_Resize);
                this.ResumeLayout();
            }
            catch { }
        }

        private void ItemDetailTabHost_Resize(object sender, System.EventArgs e)
        {
            mUserControlInstance.Size = this.Size;
        }

        /// <summary> Tells the add-in's control that the item revision is now selected. </summary>
        public void Populate(ItemRevisionExplorerObject selectedObject)
        {
            mEventDispatcher.SendSelectionChanged(mId, mUserControlInstance, selectedObject);
        }

        public override string Label { get { return mLabel; } }
        public override string HelpContext { get { return "Item"; } }
    }
}
