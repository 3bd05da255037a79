/*
 * Shows the signed-in user, the vault name and the connection status for the vault and Content
 * Center connections held by the EdmSecurity singleton. On load, the server combo is filled from
 * those connections, and picking a server shows its logon details. Clicking the check link shows a
 * checking message, disables OK and starts a timer. On the timer tick, isConnectedCheck signs out
 * and signs back in with the cached preferences. updateConnectionStatus then shows the result.
 */
using System;
using System.Windows.Forms;
using System.Text;

using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Connectivity.WebServices;

using Connectivity.Application.VaultBase;

namespace Connectivity.InventorAddin.EdmAddin
{
    public class StatusDialog : Connectivity.Common.CommonDialog
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label userLogonNameLabel;
        private System.Windows.Forms.Label vaultNameLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// The Text of notLoggedInLabel, connectedStatusLabel, notConnectedStatusLabel,
        /// anonymousUserLabel and checkingConnectionLabel is copied into the displayed labels as
        /// localized strings.
        /// </summary>
        private System.Windows.Forms.Label notLoggedInLabel;
        private System.Windows.Forms.Label userLogonNameTextLabel;
        private System.Windows.Forms.Label connectedStatusLabel;
        private System.Windows.Forms.Label notConnectedStatusLabel;
        private System.Windows.Forms.Label contactYourSysAdminLabel;
        /// <summary>
        /// Index 0 is the not-connected image and index 1 is the connected image; iconLabel
        /// switches between them.
        /// </summary>
        private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.Label anonymousUserLabel;
        private System.Windows.Forms.Label iconLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel checkConnectionLinkLabel;
        private System.Windows.Forms.Label vaultNameTextLabel;
        private System.Windows.Forms.Label checkingConnectionLabel;
        /// <summary>
        /// This timer only defers the connection check until after the link click; the first tick
        /// stops it.
        /// </summary>
        private System.Windows.Forms.Timer checkConnectionTimer;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.ComboBox comboBoxVaultName;
        private System.Windows.Forms.Button m_helpBtn;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Supplies the localized "Check connection" text when the selected server changes.
        /// </summary>
        private Connectivity.Common.ResourceUtil m_resourceUtil = new Connectivity.Common.ResourceUtil(System.Reflection.Assembly.GetExecutingAssembly());

        public StatusDialog()
        {
            InitializeComponent();

            // Assign LinkArea in code for .NET version compatibility (both LinkArea and large text assigned for SWE)
            checkConnectionLinkLabel.LinkArea = new LinkArea(0, checkConnectionLinkLabel.Text.Length);

            // Scale the image on buttons according to DPI, keeping the button size fixed.
            Autodesk.DataManagement.Client.Framework.Forms.Internal.WindowUtilities.ScaleButtonImage(m_helpBtn);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns the image list, timer and tooltip created in InitializeComponent, so
            // disposing it releases all three.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.vaultNameTextLabel = new System.Windows.Forms.Label();
            this.userLogonNameTextLabel = new System.Windows.Forms.Label();
            this.userLogonNameLabel = new System.Windows.Forms.Label();
            this.vaultNameLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxVaultName = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkConnectionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.notConnectedStatusLabel = new System.Windows.Forms.Label();
            this.connectedStatusLabel = new System.Windows.Forms.Label();
            this.iconLabel = new System.Windows.Forms.Label();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.okButton = new System.Windows.Forms.Button();
            this.notLoggedInLabel = new System.Windows.Forms.Label();
            this.contactYourSysAdminLabel = new System.Windows.Forms.Label();
            this.anonymousUserLabel = new System.Windows.Forms.Label();
            this.checkingConnectionLabel = new System.Windows.Forms.Label();
            this.checkConnectionTimer = new System.Windows.Forms.Timer(this.components);
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_helpBtn = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // vaultNameTextLabel
            // 
            resources.ApplyResources(this.vaultNameTextLabel, "vaultNameTextLabel");
            this.vaultNameTextLabel.Name = "vaultNameTextLabel";
            this.m_helpProviderDialog.SetShowHelp(this.vaultNameTextLabel, ((bool)(resources.GetObject("vaultNameTextLabel.ShowHelp"))));
            // 
            // userLogonNameTextLabel
            // 
            resources.ApplyResources(this.userLogonNameTextLabel, "userLogonNameTextLabel");
            this.userLogonNameTextLabel.Name = "userLogonNameTextLabel";
            this.m_helpProviderDialog.SetShowHelp(this.userLogonNameTextLabel, ((bool)(resources.GetObject("userLogonNameTextLabel.ShowHelp"))));
            // 
            // userLogonNameLabel
            // 
            this.userLogonNameLabel.AutoEllipsis = true;
            resources.ApplyResources(this.userLogonNameLabel, "userLogonNameLabel");
            this.userLogonNameLabel.Name = "userLogonNameLabel";
            this.m_helpProviderDialog.SetShowHelp(this.userLogonNameLabel, ((bool)(resources.GetObject("userLogonNameLabel.ShowHelp"))));
            // 
            // vaultNameLabel
            // 
            this.vaultNameLabel.AutoEllipsis = true;
            resources.ApplyResources(this.vaultNameLabel, "vaultNameLabel");
            this.vaultNameLabel.Name = "vaultNameLabel";
            this.m_helpProviderDialog.SetShowHelp(this.vaultNameLabel, ((bool)(resources.GetObject("vaultNameLabel.ShowHelp"))));
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxVaultName);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.checkConnectionLinkLabel);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.vaultNameLabel);
            this.panel1.Controls.Add(this.userLogonNameTextLabel);
            this.panel1.Controls.Add(this.userLogonNameLabel);
            this.panel1.Controls.Add(this.vaultNameTextLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.m_helpProviderDialog.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
            // 
            // comboBoxVaultName
            // 
            this.comboBoxVaultName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVaultName.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxVaultName, "comboBoxVaultName");
            this.comboBoxVaultName.Name = "comboBoxVaultName";
            this.comboBoxVaultName.SelectedIndexChanged += new System.EventHandler(this.comboBoxVaultName_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.m_helpProviderDialog.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // checkConnectionLinkLabel
            // 
            this.checkConnectionLinkLabel.AutoEllipsis = true;
            resources.ApplyResources(this.checkConnectionLinkLabel, "checkConnectionLinkLabel");
            this.checkConnectionLinkLabel.Name = "checkConnectionLinkLabel";
            this.m_helpProviderDialog.SetShowHelp(this.checkConnectionLinkLabel, ((bool)(resources.GetObject("checkConnectionLinkLabel.ShowHelp"))));
            this.checkConnectionLinkLabel.TabStop = true;
            this.checkConnectionLinkLabel.UseCompatibleTextRendering = true;
            this.checkConnectionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.checkConnectionLinkLabel_LinkClicked);
            // 
            // notConnectedStatusLabel
            // 
            resources.ApplyResources(this.notConnectedStatusLabel, "notConnectedStatusLabel");
            this.notConnectedStatusLabel.Name = "notConnectedStatusLabel";
            this.m_helpProviderDialog.SetShowHelp(this.notConnectedStatusLabel, ((bool)(resources.GetObject("notConnectedStatusLabel.ShowHelp"))));
            // 
            // connectedStatusLabel
            // 
            resources.ApplyResources(this.connectedStatusLabel, "connectedStatusLabel");
            this.connectedStatusLabel.Name = "connectedStatusLabel";
            this.m_helpProviderDialog.SetShowHelp(this.connectedStatusLabel, ((bool)(resources.GetObject("connectedStatusLabel.ShowHelp"))));
            // 
            // iconLabel
            // 
            resources.ApplyResources(this.iconLabel, "iconLabel");
            this.iconLabel.ImageList = this.m_imageList;
            this.iconLabel.Name = "iconLabel";
            this.m_helpProviderDialog.SetShowHelp(this.iconLabel, ((bool)(resources.GetObject("iconLabel.ShowHelp"))));
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "");
            this.m_imageList.Images.SetKeyName(1, "");
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.m_helpProviderDialog.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
            // 
            // notLoggedInLabel
            // 
            resources.ApplyResources(this.notLoggedInLabel, "notLoggedInLabel");
            this.notLoggedInLabel.Name = "notLoggedInLabel";
            this.m_helpProviderDialog.SetShowHelp(this.notLoggedInLabel, ((bool)(resources.GetObject("notLoggedInLabel.ShowHelp"))));
            // 
            // contactYourSysAdminLabel
            // 
            resources.ApplyResources(this.contactYourSysAdminLabel, "contactYourSysAdminLabel");
            this.contactYourSysAdminLabel.Name = "contactYourSysAdminLabel";
            this.m_helpProviderDialog.SetShowHelp(this.contactYourSysAdminLabel, ((bool)(resources.GetObject("contactYourSysAdminLabel.ShowHelp"))));
            // 
            // anonymousUserLabel
            // 
            resources.ApplyResources(this.anonymousUserLabel, "anonymousUserLabel");
            this.anonymousUserLabel.Name = "anonymousUserLabel";
            this.m_helpProviderDialog.SetShowHelp(this.anonymousUserLabel, ((bool)(resources.GetObject("anonymousUserLabel.ShowHelp"))));
            // 
            // checkingConnectionLabel
            // 
            resources.ApplyResources(this.checkingConnectionLabel, "checkingConnectionLabel");
            this.checkingConnectionLabel.Name = "checkingConnectionLabel";
            this.m_helpProviderDialog.SetShowHelp(this.checkingConnectionLabel, ((bool)(resources.GetObject("checkingConnectionLabel.ShowHelp"))));
            // 
            // checkConnectionTimer
            // 
            this.checkConnectionTimer.Tick += new System.EventHandler(this.checkConnectionTimer_Tick);
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // StatusDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.okButton;
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.checkingConnectionLabel);
            this.Controls.Add(this.anonymousUserLabel);
            this.Controls.Add(this.contactYourSysAdminLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.iconLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.notLoggedInLabel);
            this.Controls.Add(this.notConnectedStatusLabel);
            this.Controls.Add(this.connectedStatusLabel);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "StatusDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.StatusDialog_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Tests a connection by signing it out and back in with the cached login preferences. It
        /// returns the sign-in result, or false when nothing is signed in or any step throws.
        /// vaultName is matched first against the vault connection's server and then against the
        /// content connection's.
        /// </summary>
        static bool isConnectedCheck(string vaultName)
        {
            // Don't do this if we haven't logged in. This is a
            // problem with Anonymous login.
            if (!EdmSecurity.Instance.IsSignedIn() && !EdmSecurity.Instance.IsCCSignedIn())
                return false;

            // If both connections use the same server, the first branch wins and the vault
            // connection is tested.
            bool isVaultConn = true;
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection conn = null;

            if ((EdmSecurity.Instance.VaultConnection != null) && 
                (vaultName == EdmSecurity.Instance.VaultConnection.Server))
            {
                conn = EdmSecurity.Instance.VaultConnection;
                isVaultConn = true;
            }
            else if ((EdmSecurity.Instance.ContentConnection != null) && 
                 (vaultName == EdmSecurity.Instance.ContentConnection.Server))
            {
                conn = EdmSecurity.Instance.ContentConnection;
                isVaultConn = false;
            }
            // Preferences are read before SignOut so that the same user, password, vault, server
            // and anonymous flag can be used to sign back in.
            try
            {
                // Store the last connection params
                EdmLoginPreferences cachedLoginPrefs = EdmSecurity.Instance.GetEdmLoginPreferences();
            
                // Log out so the Test method is up to date
                EdmSecurity.Instance.SignOut(isVaultConn, true);
            
                // Restore connection parameters
                bool separateLogin = EdmSecurity.Instance.SeparateLogin;
                // Windows authentication is taken from the connection under test, and
                // SeparateLogin is passed negated. isVaultConn tells SignInWithParameters the same
                // target that SignOut used.
                return EdmSecurity.Instance.SignInWithParameters(cachedLoginPrefs.UserName, cachedLoginPrefs.Password,
                                                                 cachedLoginPrefs.VaultName, cachedLoginPrefs.Server,
                                                                 cachedLoginPrefs.Anonymous, (conn.IsWindowsAuthenticatedConnection), 
                                                                 false, !separateLogin, isVaultConn);
            }
            catch
            {
                // Any exception becomes a plain not-connected result, so nothing propagates into
                // the timer handler.
                return false;
            }
        }

        /// <summary>
        /// Connected shows image 1 with the connected text and hides the sysadmin hint; not
        /// connected shows image 0 with the not-connected text and the hint.
        /// </summary>
        private void updateConnectionStatus(bool connected)
        {
            if (connected)
            {
                iconLabel.ImageIndex = 1;
                checkConnectionLinkLabel.Text = connectedStatusLabel.Text;            
                contactYourSysAdminLabel.Visible = false;
            }
            else
            {
                iconLabel.ImageIndex = 0;
                checkConnectionLinkLabel.Text = notConnectedStatusLabel.Text;
                contactYourSysAdminLabel.Visible = true;
            }

            // The tooltip repeats the status because the link label uses AutoEllipsis, which can
            // cut long text short.
            m_toolTip.SetToolTip(checkConnectionLinkLabel, checkConnectionLinkLabel.Text);
            // This undoes the disabling done by the link click and restores the form cursor after
            // the wait cursor set in the timer tick.
            okButton.Enabled = true;
            Cursor.Current = Cursor;

        }

        /// <summary>
        /// Builds the server list. The vault server goes first and is selected. The content server
        /// is added only when content is shown and its server differs. For example, vault and
        /// content on the same server give one locked entry; on two servers they give two entries
        /// with the vault selected.
        /// </summary>
        private void StatusDialog_Load(object sender, System.EventArgs e)
        {
            // Vault Data and Content Center
            if (EdmSecurity.Instance.IsSignedIn() || (ContentHelper.Instance.IsShowContent && EdmSecurity.Instance.IsCCSignedIn()))
            {
                EdmLoginPreferences cachedLoginPrefs = EdmSecurity.Instance.GetEdmLoginPreferences();

                if (EdmSecurity.Instance.VaultConnection != null)
                {
                    comboBoxVaultName.Items.Add(EdmSecurity.Instance.VaultConnection.Server);
                    // Setting SelectedItem raises SelectedIndexChanged, which fills the user and
                    // vault labels for the vault connection.
                    comboBoxVaultName.SelectedItem = EdmSecurity.Instance.VaultConnection.Server;
                }
                
            
                if (ContentHelper.Instance.IsShowContent && EdmSecurity.Instance.ContentConnection != null)
                {
                    if (EdmSecurity.Instance.VaultConnection == null || EdmSecurity.Instance.ContentConnection.Server != EdmSecurity.Instance.VaultConnection.Server)
                    {
                        comboBoxVaultName.Items.Add(EdmSecurity.Instance.ContentConnection.Server);
                    }
                }
                
                // With a single entry there is no choice, so the combo is locked. This branch also
                // selects the content server when no vault connection exists.
                if (comboBoxVaultName.Items.Count == 1)
                {
                    comboBoxVaultName.SelectedItem = comboBoxVaultName.Items[0];
                    comboBoxVaultName.Enabled = false;
                }
            }
            else
            {
                // User not logged in yet, clear and initialize off items.
                checkConnectionLinkLabel.Enabled = false;
                // OR-ing Italic into the current style marks the placeholder text without dropping
                // other style bits.
                userLogonNameLabel.Font = new System.Drawing.Font(userLogonNameLabel.Font, userLogonNameLabel.Font.Style | System.Drawing.FontStyle.Italic);
                vaultNameLabel.Font = new System.Drawing.Font(vaultNameLabel.Font, vaultNameLabel.Font.Style | System.Drawing.FontStyle.Italic);
                // The chained assignment gives both labels the not-logged-in text.
                userLogonNameLabel.Text = vaultNameLabel.Text = notLoggedInLabel.Text;
            }

            m_toolTip.SetToolTip(userLogonNameLabel, userLogonNameLabel.Text);
            m_toolTip.SetToolTip(vaultNameLabel, vaultNameLabel.Text);
            m_toolTip.SetToolTip(checkConnectionLinkLabel, checkConnectionLinkLabel.Text);
            // The cast requires VaultExplorerAppBase.Instance to be a
            // Connectivity.Common.ApplicationClass; anything else throws InvalidCastException.
            HelpNamespace = ((Connectivity.Common.ApplicationClass)VaultExplorerAppBase.Instance).DialogHelpNamespace;
            HelpKeyword = "StatusCheckBogus";
        }
    
        /// <summary>
        /// Starts a check: the link becomes bold and unclickable, its text changes to checking, and
        /// OK is disabled. The timer defers the blocking check so the message loop can repaint
        /// these changes first.
        /// </summary>
        private void checkConnectionLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            checkConnectionLinkLabel.Font = new System.Drawing.Font(checkConnectionLinkLabel.Font, checkConnectionLinkLabel.Font.Style | System.Drawing.FontStyle.Bold);
            // An empty LinkArea leaves no clickable region, so a second check cannot be started
            // while one is pending.
            checkConnectionLinkLabel.LinkArea = new LinkArea(0, 0);
            okButton.Focus();
            checkConnectionLinkLabel.Text = checkingConnectionLabel.Text;
            okButton.Enabled = false;
            checkConnectionTimer.Start();
        }

        private void checkConnectionTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping the timer first makes the check run once per click.
            checkConnectionTimer.Stop();
            checkConnectionTimer.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            // The check runs synchronously on the UI thread under the wait cursor, and the
            // selected server decides which connection is tested.
            bool connected = isConnectedCheck(comboBoxVaultName.SelectedItem.ToString());
            updateConnectionStatus(connected);
        }

        #region Help
        private void m_helpBtn_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ShowHelp();
        }
        #endregion

        /// <summary>
        /// Resets the link to a clickable "Check connection" for the newly chosen server and shows
        /// that server's logon details. It also shows the connected image with the hint hidden
        /// until a check reports otherwise.
        /// </summary>
        private void comboBoxVaultName_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkConnectionLinkLabel.Text = m_resourceUtil.GetString("Check connection");
            checkConnectionLinkLabel.LinkArea = new LinkArea(0, checkConnectionLinkLabel.Text.Length);
            // The font is based on label1 with only the Bold bit cleared, which undoes the bold
            // set by the link click.
            checkConnectionLinkLabel.Font = new System.Drawing.Font(label1.Font, label1.Font.Style & ~(System.Drawing.FontStyle.Bold)); // Make the label not bold

            // The vault connection is matched before the content connection, in the same order as
            // isConnectedCheck.
            if ((EdmSecurity.Instance.VaultConnection != null) &&
                (comboBoxVaultName.SelectedItem.ToString() == EdmSecurity.Instance.VaultConnection.Server))
            {
                UpdateLogonInfo(EdmSecurity.Instance.VaultConnection);
            }
            else if ((EdmSecurity.Instance.ContentConnection != null) &&
                 (comboBoxVaultName.SelectedItem.ToString() == EdmSecurity.Instance.ContentConnection.Server))
            {
                UpdateLogonInfo(EdmSecurity.Instance.ContentConnection);
            }

            iconLabel.ImageIndex = 1;
            contactYourSysAdminLabel.Visible = false;
        }

        /// <summary>
        /// An anonymous connection greys out both labels and shows the anonymous text in italics.
        /// Any other connection enables the labels, clears italics and shows the user name. Both
        /// cases show the connection's vault name.
        /// </summary>
        private void UpdateLogonInfo(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vaultConn)
        {
            if (vaultConn.IsAnonymousConnection)
            {
                vaultNameLabel.Enabled = userLogonNameLabel.Enabled = false;
                userLogonNameLabel.Font = new System.Drawing.Font(userLogonNameLabel.Font, userLogonNameLabel.Font.Style | System.Drawing.FontStyle.Italic);
                userLogonNameLabel.Text = anonymousUserLabel.Text;
            }
            else
            {
                vaultNameLabel.Enabled = userLogonNameLabel.Enabled = true;
                userLogonNameLabel.Font = new System.Drawing.Font(userLogonNameLabel.Font, userLogonNameLabel.Font.Style & ~(System.Drawing.FontStyle.Italic));
                userLogonNameLabel.Text = vaultConn.UserName;
            }

            vaultNameLabel.Text = vaultConn.Vault;

            // Tooltips are refreshed because AutoEllipsis can hide the end of long names.
            m_toolTip.SetToolTip(userLogonNameLabel, userLogonNameLabel.Text);
            m_toolTip.SetToolTip(vaultNameLabel, vaultNameLabel.Text);
            m_toolTip.SetToolTip(checkConnectionLinkLabel, checkConnectionLinkLabel.Text);
      }
    }
}
