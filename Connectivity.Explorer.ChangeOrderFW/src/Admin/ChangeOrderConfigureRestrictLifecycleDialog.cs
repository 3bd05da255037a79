/*
 * Lets an administrator choose, separately for files and for items, whether lifecycle state
 * changes are restricted to change orders and whether administrators may override that
 * restriction. Each kind has a pair of checkboxes whose states map onto one three-valued
 * RestrictLifecycleChange setting. On Load the dialog reads both settings from the server and sets
 * the boxes. After that, every CheckedChanged event from either box of a pair runs the shared
 * handleChecboxChange with an action for that pair, which writes the new value. m_bIgnoreCheck
 * must be raised around any code that sets a box itself, or the handler would send that change to
 * the server.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Common;


using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Forms;
using DevExpress.XtraEditors;
using PL = Connectivity.Services.Item.ItemServices;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    public class ChangeOrderConfigureRestrictLifecycleDialog : XtraExplorerDialog
    {
        /// <summary>
        /// When true, handleChecboxChange returns without doing anything. Load and the handler
        /// raise it while they set checkboxes themselves, so those changes are not sent to the
        /// server.
        /// </summary>
        private bool m_bIgnoreCheck;
        private IContainer components;
        private CheckEdit m_checkBoxControlItemLifecycle;
        private CheckEdit m_itemAllowAdminChangeState;
        private SimpleButton m_helpButton;
        private SimpleButton m_closeButton;
        private HeaderLabelControl headerLabelControl1;
        private HeaderLabelControl headerLabelControl2;
        private CheckEdit m_fileAllowAdminChangeState;
        private CheckEdit m_checkBoxControlFileLifecycle;

        public ChangeOrderConfigureRestrictLifecycleDialog()
        {
            InitializeComponent();
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        /// <summary>
        /// Handles both file checkboxes. The action stores the computed value through the document
        /// service extensions of the connection it is given.
        /// </summary>
        private void fileCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            handleChecboxChange(
                (Connection conn, RestrictLifecycleChange restrictSetting) =>
                {
                    conn.WebServiceManager.DocumentServiceExtensions.SetRestrictFileLifeCycleStateChangeToChangeOrder(restrictSetting);
                },
                m_checkBoxControlFileLifecycle,
                m_fileAllowAdminChangeState,
                sender as CheckEdit
            );
        }

        /// <summary>
        /// Handles both item checkboxes. After storing the value through the item services, the
        /// action refreshes the ItemLifeCycleDef part of the item service cache.
        /// </summary>
        private void itemCheckbox_CheckChanged(object sender, EventArgs e)
        {
            handleChecboxChange(
                (Connection conn, RestrictLifecycleChange restrictSetting) =>
                {
                    Services.Item.ItemServices.Instance.SetRestrictLifeCycleStateChangeToChangeOrder(Application.VaultBase.ConnectionManager.Instance.Connection, restrictSetting);
                    Services.Item.ItemServices.Instance.Cache.Refresh(Application.VaultBase.ConnectionManager.Instance.Connection, Services.Item.ItemServiceCache.ItemServiceCacheRefreshFlags.ItemLifeCycleDef);
                },
                m_checkBoxControlItemLifecycle,
                m_itemAllowAdminChangeState,
                sender as CheckEdit
            );
        }

        private void m_closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ChangeOrderConfigureRestrictLifecycleDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // Raised before loading so that setting Checked below does not start a save
                // through handleChecboxChange. The finally block lowers it again even if a server
                // read throws.
                m_bIgnoreCheck = true;

                //Get the file Restrict Lifecycle Setting
                RestrictLifecycleChange enumRestrictLifecycleChange = (RestrictLifecycleChange)ConnectionManager.Instance.Connection.WebServiceManager.DocumentServiceExtensions.GetRestrictFileLifeCycleStateChangeToChangeOrder();
                loadRestrictCheckboxes(enumRestrictLifecycleChange, m_checkBoxControlFileLifecycle, m_fileAllowAdminChangeState);

                //Get the Item Restrict Lifecycle Setting
                enumRestrictLifecycleChange = (RestrictLifecycleChange)PL.Instance.GetRestrictLifeCycleStateChangeToChangeOrder(Application.VaultBase.ConnectionManager.Instance.Connection);
                loadRestrictCheckboxes(enumRestrictLifecycleChange, m_checkBoxControlItemLifecycle, m_itemAllowAdminChangeState);

                m_bIgnoreCheck = false;
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
            finally
            {
                m_bIgnoreCheck = false;
            }
        }

        /// <summary>
        /// Maps a stored value onto a pair of boxes. NONE leaves both boxes as they are,
        /// ALWAYS_RESTRICT checks only the control box, and any other value checks both. The admin
        /// box is enabled whenever the value is not NONE. Callers must have m_bIgnoreCheck set.
        /// </summary>
        private void loadRestrictCheckboxes(RestrictLifecycleChange restrictLifecycleChangeValue, CheckEdit controlLifecycleCheckbox, CheckEdit allowAdminOverrideCheckbox)
        {
            if (restrictLifecycleChangeValue != RestrictLifecycleChange.NONE)
            {
                controlLifecycleCheckbox.Checked = true;
                allowAdminOverrideCheckbox.Enabled = true;
                if (restrictLifecycleChangeValue != RestrictLifecycleChange.ALWAYS_RESTRICT)
                {
                    allowAdminOverrideCheckbox.Checked = true;
                }
            }
        }

        /// <summary>
        /// Turns the pair's box states into one value, sends it through updateServerAction, then
        /// updates the admin box. An unchecked control box gives NONE, the control box alone gives
        /// ALWAYS_RESTRICT, and both boxes give ADMIN_RESTRICT_ACK. Checking the control box first
        /// checks the admin box too, so turning the restriction on always sends ADMIN_RESTRICT_ACK.
        /// ALWAYS_RESTRICT is reached by unchecking the admin box afterwards.
        /// </summary>
        private void handleChecboxChange(Action<Connection, RestrictLifecycleChange> updateServerAction, CheckEdit controlLifecycleCheckbox, CheckEdit allowAdminOverrideCheckbox, CheckEdit sender)
        {
            bool bFlipBoTHOnFailure = false;

            try
            {
                if (!m_bIgnoreCheck)
                {
                    if (sender == controlLifecycleCheckbox && controlLifecycleCheckbox.Checked)
                    {//enabling the control lifecycle checkbox.
                        //  Because we physically store two values and we are simulating the 3rd option (Never, Always, for Admins Only), we need to roll back if the server call fails.
                        //  The checkboxes are physically "Restrict LifeCycle State Change  on Check Out, and "Allow Override by Admin", which is simulated. 
                        //  If the user for example has both of the check-boxes unchecked and checks the "Restrict LifeCycle State Change  on Check Out",  we flip the 
                        // "Allow Override by Admin" flip value and save the "Allow Override by Admin" setting.  If subsequently this call fails, we will need to revert BOTH checkbox settings.
                        
                        bFlipBoTHOnFailure = !allowAdminOverrideCheckbox.Checked;

                        m_bIgnoreCheck = true;
                        allowAdminOverrideCheckbox.Checked = true;
                        m_bIgnoreCheck = false;
                    }

                    RestrictLifecycleChange change = RestrictLifecycleChange.NONE;
                    if (controlLifecycleCheckbox.Checked)
                    {
                        if (!allowAdminOverrideCheckbox.Checked)
                        {
                            change = RestrictLifecycleChange.ALWAYS_RESTRICT;
                        }
                        else
                        {
                            change = RestrictLifecycleChange.ADMIN_RESTRICT_ACK;
                        }
                    }

                    //Update the server
                    updateServerAction(ConnectionManager.Instance.Connection, change);
                    // Reached only after the server call returns; an exception skips this and goes
                    // to the rollback.
                    if (controlLifecycleCheckbox.Checked)
                    {
                        allowAdminOverrideCheckbox.Enabled = true;
                    }
                    else
                    {
                        // With the restriction off, the override choice has no meaning, so the
                        // admin box is cleared and disabled.
                        allowAdminOverrideCheckbox.Checked = false;
                        allowAdminOverrideCheckbox.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
                // Worked case: both boxes are off and the user checks the control box. The admin
                // box was checked above and bFlipBoTHOnFailure is true. If the server call throws,
                // the control box is unchecked here and the admin box is unchecked below,
                // restoring both. The flag is raised so these reversals are not saved.
                m_bIgnoreCheck = true;

                //Set the check to the opposite
                ((CheckEdit)sender).Checked = !((CheckEdit)sender).Checked;

                //Per the above comment on "bFlipBoTHOnFailure", put the "Allow Override by Admin" back if we flipped it because both were off.
                if (bFlipBoTHOnFailure)
                {
                    allowAdminOverrideCheckbox.Checked = !allowAdminOverrideCheckbox.Checked;
                }
                m_bIgnoreCheck = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both file boxes share fileCheckbox_CheckedChanged and both item boxes share
        /// itemCheckbox_CheckChanged. The close button serves as both the accept button and the
        /// cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangeOrderConfigureRestrictLifecycleDialog));
            m_checkBoxControlItemLifecycle = new CheckEdit();
            m_itemAllowAdminChangeState = new CheckEdit();
            m_helpButton = new SimpleButton();
            m_closeButton = new SimpleButton();
            headerLabelControl1 = new HeaderLabelControl();
            headerLabelControl2 = new HeaderLabelControl();
            m_fileAllowAdminChangeState = new CheckEdit();
            m_checkBoxControlFileLifecycle = new CheckEdit();
            ((ISupportInitialize)m_checkBoxControlItemLifecycle.Properties).BeginInit();
            ((ISupportInitialize)m_itemAllowAdminChangeState.Properties).BeginInit();
            ((ISupportInitialize)m_fileAllowAdminChangeState.Properties).BeginInit();
            ((ISupportInitialize)m_checkBoxControlFileLifecycle.Properties).BeginInit();
            SuspendLayout();
            // 
            // m_checkBoxControlItemLifecycle
            // 
            resources.ApplyResources(m_checkBoxControlItemLifecycle, "m_checkBoxControlItemLifecycle");
            m_checkBoxControlItemLifecycle.Name = "m_checkBoxControlItemLifecycle";
            m_checkBoxControlItemLifecycle.Properties.AutoWidth = true;
            m_checkBoxControlItemLifecycle.Properties.Caption = resources.GetString("m_checkBoxControlItemLifecycle.Properties.Caption");
            m_checkBoxControlItemLifecycle.CheckedChanged += new EventHandler(itemCheckbox_CheckChanged);
            // 
            // m_itemAllowAdminChangeState
            // 
            resources.ApplyResources(m_itemAllowAdminChangeState, "m_itemAllowAdminChangeState");
            m_itemAllowAdminChangeState.Name = "m_itemAllowAdminChangeState";
            m_itemAllowAdminChangeState.Properties.AutoWidth = true;
            m_itemAllowAdminChangeState.Properties.Caption = resources.GetString("m_itemAllowAdminChangeState.Properties.Caption");
            m_itemAllowAdminChangeState.CheckedChanged += new EventHandler(itemCheckbox_CheckChanged);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(m_helpButton, "m_helpButton");
            m_helpButton.Name = "m_helpButton";
            m_helpButton.Click += new EventHandler(m_helpButton_Click);
            // 
            // m_closeButton
            // 
            resources.ApplyResources(m_closeButton, "m_closeButton");
            m_closeButton.DialogResult = DialogResult.Cancel;
            m_closeButton.Name = "m_closeButton";
            m_closeButton.Click += new EventHandler(m_closeButton_Click);
            // 
            // headerLabelControl1
            // 
            resources.ApplyResources(headerLabelControl1, "headerLabelControl1");
            headerLabelControl1.Name = "headerLabelControl1";
            // 
            // headerLabelControl2
            // 
            resources.ApplyResources(headerLabelControl2, "headerLabelControl2");
            headerLabelControl2.Name = "headerLabelControl2";
            // 
            // m_fileAllowAdminChangeState
            // 
            resources.ApplyResources(m_fileAllowAdminChangeState, "m_fileAllowAdminChangeState");
            m_fileAllowAdminChangeState.Name = "m_fileAllowAdminChangeState";
            m_fileAllowAdminChangeState.Properties.AutoWidth = true;
            m_fileAllowAdminChangeState.Properties.Caption = resources.GetString("m_fileAllowAdminChangeState.Properties.Caption");
            m_fileAllowAdminChangeState.CheckedChanged += new EventHandler(fileCheckbox_CheckedChanged);
            // 
            // m_checkBoxControlFileLifecycle
            // 
            resources.ApplyResources(m_checkBoxControlFileLifecycle, "m_checkBoxControlFileLifecycle");
            m_checkBoxControlFileLifecycle.Name = "m_checkBoxControlFileLifecycle";
            m_checkBoxControlFileLifecycle.Properties.AutoWidth = true;
            m_checkBoxControlFileLifecycle.Properties.Caption = resources.GetString("m_checkBoxControlFileLifecycle.Properties.Caption");
            m_checkBoxControlFileLifecycle.CheckedChanged += new EventHandler(fileCheckbox_CheckedChanged);
            // 
            // ChangeOrderConfigureRestrictLifecycleDialog
            // 
            AcceptButton = m_closeButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_closeButton;
            Controls.Add(m_fileAllowAdminChangeState);
            Controls.Add(m_checkBoxControlFileLifecycle);
            Controls.Add(headerLabelControl2);
            Controls.Add(headerLabelControl1);
            Controls.Add(m_closeButton);
            Controls.Add(m_helpButton);
            Controls.Add(m_itemAllowAdminChangeState);
            Controls.Add(m_checkBoxControlItemLifecycle);
            m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            HelpKeyword = "ID_CO_SET_LIFECYCLE_RESTRICTIONS.htm";
            m_helpProviderDialog.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            Name = "ChangeOrderConfigureRestrictLifecycleDialog";
            m_helpProviderDialog.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            Load += new EventHandler(ChangeOrderConfigureRestrictLifecycleDialog_Load);
            ((ISupportInitialize)m_checkBoxControlItemLifecycle.Properties).EndInit();
            ((ISupportInitialize)m_itemAllowAdminChangeState.Properties).EndInit();
            ((ISupportInitialize)m_fileAllowAdminChangeState.Properties).EndInit();
            ((ISupportInitialize)m_checkBoxControlFileLifecycle.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
