/*
 * Builds the right-click menu for one file, with Check and Uncheck items. The caller passes the
 * file's current checked state, and exactly one item is enabled from it. Clicking an item sets the
 * file's selection through the view model's SetSelectedState; a null file makes both clicks do
 * nothing.
 */
using System;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels;
using Autodesk.Vault.EdmAddInSDK.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles
{
    internal class FileContextMenuStrip : ContextMenuStrip
    {
        #region Member variables

        ViewModel m_addFilesViewModel;
        File m_file;

        ToolStripMenuItem m_checkMenuItem;
        ToolStripMenuItem m_uncheckMenuItem;
        #endregion

        #region Constructors

        public FileContextMenuStrip(
            ViewModel addFilesViewModel,
            File file,
            Boolean itemIsChecked)
        {
            m_addFilesViewModel = addFilesViewModel;
            m_file = file;
            // Instantiate the menu items.
            m_checkMenuItem = new ToolStripMenuItem(Autodesk.Vault.EdmAddInSDK.Resources.Resources.Check);
            m_uncheckMenuItem = new ToolStripMenuItem(Autodesk.Vault.EdmAddInSDK.Resources.Resources.Uncheck);

            // Hook-up handlers
            {
                // C# Events
                m_checkMenuItem.Click += new EventHandler(m_checkMenuItem_Click);
                m_uncheckMenuItem.Click += new EventHandler(m_uncheckMenuItem_Click);
            }

            // Add the list of items to the tool strip
            this.Items.AddRange(new ToolStripItem[] {
                m_checkMenuItem,
                m_uncheckMenuItem
            });

            // For example, itemIsChecked true disables Check and enables Uncheck; false does the
            // opposite.
            m_checkMenuItem.Enabled = !itemIsChecked;
            m_uncheckMenuItem.Enabled = itemIsChecked;
        }

        #endregion

        #region Event Handlers

        void m_uncheckMenuItem_Click(object sender, EventArgs e)
        {
            // Guard so a menu built without a file ignores the click.
            if (m_file == null)
                return;

            // Uses the two-argument SetSelectedState overload, unlike the directory menu, which
            // passes a third argument.
            m_addFilesViewModel.SetSelectedState(m_file, false);
        }

        void m_checkMenuItem_Click(object sender, EventArgs e)
        {
            if (m_file == null)
                return;

            m_addFilesViewModel.SetSelectedState(m_file, true);
        }
        #endregion
    }
}
