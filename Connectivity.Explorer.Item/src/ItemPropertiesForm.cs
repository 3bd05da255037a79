/*
 * Builds an item properties dialog whose tabs come from add-in page descriptions registered for
 * IItemProperty, each initialized with the same item view model. When the page with Id
 * "Item.Security" is created, an effective-security page is built from that page's security view
 * model and added right after it if it reports itself visible. That page recomputes its contents
 * each time its tab is selected. OK first validates every visible property page and only then lets
 * each one write its changes, with a shared flag that records whether a file link changed. In
 * Vault Office mode the security pages are disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Vault;
using Connectivity.Explorer.Item.ViewModel;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Item
{
    public class ItemPropertiesForm : XtraExplorerDialog
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        private DevExpress.XtraTab.XtraTabControl m_propertyTabControl;

        public ItemPropertiesForm(ViewModel.ItemProperties itemPropertiesViewModel)
        {
            InitializeComponent();

            //create add-in pages
            List<TabPageDescription> addinPropertyTabPages = TabManager.GetTabPages(typeof(IItemProperty));
            if (addinPropertyTabPages != null)
            {
                foreach (TabPageDescription tabPageDes in addinPropertyTabPages)
                {
                    // Each description creates one control, which is used as a TabPageControl for
                    // docking, label and help, and as IItemProperty for initialization, visibility
                    // and saving.
                    TabPageControl tabPageCtrl = tabPageDes.CreateInstance() as TabPageControl;
                    IItemProperty itemPropertyTabPageCtrl = tabPageCtrl as IItemProperty;
                    // Initialization runs before the Visible check, so a page can decide from the
                    // view model whether it is shown at all.
                    itemPropertyTabPageCtrl.InitializeControl(itemPropertiesViewModel);

                    // Reset for each page so that the Vault Office block below only disables an
                    // effective-security panel created alongside this same page.
                    EntityEffectiveSecurityControl effectivesecurityPanel = null;
                    if (itemPropertyTabPageCtrl.Visible)
                    {
                        tabPageCtrl.Dock = DockStyle.Fill;

                        DevExpress.XtraTab.XtraTabPage tabPage = new DevExpress.XtraTab.XtraTabPage();
                        tabPage.BackColor = SystemColors.Control;

                        tabPage.Text = tabPageCtrl.Label;
                        tabPage.Controls.Add(tabPageCtrl);
                        this.m_propertyTabControl.TabPages.Add(tabPage);

                        // The security page is matched by its description Id, and its companion
                        // tab is added directly after it so the two tabs sit side by side.
                        if (tabPageDes.Id.Equals("Item.Security"))
                        {
                            // only show the effective security tab if it reports itself visible.
                            effectivesecurityPanel = Activator.CreateInstance(typeof(EntityEffectiveSecurityControl)) as EntityEffectiveSecurityControl;
                            (effectivesecurityPanel as TabPageControl).InitializeControl((tabPageCtrl as ItemSecurityControl).EntitySecurityPropertiesViewModel);

                            if ((effectivesecurityPanel as IEntityProperty).Visible)
                            {
                                effectivesecurityPanel.Dock = DockStyle.Fill;

                                DevExpress.XtraTab.XtraTabPage personaltabPage = new DevExpress.XtraTab.XtraTabPage();
                                personaltabPage.BackColor = SystemColors.Control;

                                personaltabPage.Text = effectivesecurityPanel.Label;
                                personaltabPage.Controls.Add(effectivesecurityPanel);
                                this.m_propertyTabControl.TabPages.Add(personaltabPage);
                            }
                        }

                    }

                    // if vault office is launched disable changes to security tab, as it is not a supported function in vaultoffice
                    if (ExplorerApp.IsVaultOffice)
                    {
                        // This check runs for every page, visible or not, and only an
                        // ItemSecurityControl passes the cast.
                        ItemSecurityControl securityControl = itemPropertyTabPageCtrl as ItemSecurityControl;
                        if ( securityControl != null)  // SC can be null if the security tab doesn't exits (e.g. admin)
                           securityControl.Enabled = false;
                        if (effectivesecurityPanel != null)
                        {
                            effectivesecurityPanel.Enabled = false;
                        }
                    }


                }
            }


            // The title comes from a resource format string, with the item name as its argument.
            this.Text = string.Format(Resource.ItemProperty_FormText, itemPropertiesViewModel.Item.Name);
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }


        #region Interfaces.

        /// <summary>
        /// Scans the tab pages in order and returns the first ItemSecurityControl found among any
        /// page's child controls, or null when no page holds one.
        /// </summary>
        private ItemSecurityControl SecurityControl
        {
            get
            {
                foreach (DevExpress.XtraTab.XtraTabPage tabPage in this.m_propertyTabControl.TabPages)
                {
                    System.Windows.Forms.Control.ControlCollection controls = tabPage.Controls;
                    foreach (object control in controls)
                    {
                        if (control is ItemSecurityControl)
                        {
                            return control as ItemSecurityControl;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Write-only; it does nothing when no security page was added.
        /// </summary>
        public bool SecurityEnabled
        {
            set
            {
                ItemSecurityControl securityCtrl = SecurityControl;
                if (null != securityCtrl)
                {
                    securityCtrl.Enabled = value;
                }
            }
        }

        #endregion

        #region EventHandler.

        private void securityControl_OnEdited(object sender, EventArgs e)
        {
            this.m_okButton.Enabled = true;
        }

        /// <summary>
        /// Runs in two passes so that no page writes anything while another page would refuse. The
        /// first visible page that fails validation is selected and the dialog stays open.
        /// </summary>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            //loop all tabpages
            bool fileLinkChanged = false;
            foreach (DevExpress.XtraTab.XtraTabPage tabPage in this.m_propertyTabControl.TabPages)
            {
                IItemProperty itemPropCtrl = GetItemPropertyControl(tabPage);

                if ((null != itemPropCtrl) && itemPropCtrl.Visible)
                {
                    bool validated = itemPropCtrl.ValidateToDismiss;
                    if (!validated)
                    {
                        this.m_propertyTabControl.SelectedTabPage = tabPage;
                        return;
                    }
                }
            }
            foreach (DevExpress.XtraTab.XtraTabPage tabPage in this.m_propertyTabControl.TabPages)
            {
                IItemProperty itemPropCtrl = GetItemPropertyControl(tabPage);

                if ((null != itemPropCtrl) && itemPropCtrl.Visible)
                {
                    // The same fileLinkChanged flag is passed by ref through every visible page,
                    // so any page can set it for the result below.
                    itemPropCtrl.UpdateInformation(ref fileLinkChanged);
                }
            }

            // The result is OK only when some page reported a file link change and None otherwise,
            // even though every page's UpdateInformation has already run.
            DialogResult = (fileLinkChanged ? DialogResult.OK : DialogResult.None);
            this.Dispose();
        }

        /// <summary>
        /// Looks only at the tab's first child control. Pages built in the constructor hold exactly
        /// one control each. It returns null when that control doesn't implement IItemProperty, and
        /// callers skip such pages.
        /// </summary>
        private static IItemProperty GetItemPropertyControl(DevExpress.XtraTab.XtraTabPage tabPage)
        {
            return tabPage.Controls[0] as IItemProperty;
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The help keyword is taken from the selected tab's control, so help opens for the page
        /// being viewed rather than for the dialog as a whole.
        /// </summary>
        public override void ShowHelp()
        {
            TabPageControl tabPageCtrl = this.m_propertyTabControl.SelectedTabPage.Controls[0] as TabPageControl;
            HelpKeyword = tabPageCtrl.HelpContext;
            this.m_helpProviderDialog.SetHelpKeyword(this, tabPageCtrl.HelpContext);
            base.ShowHelp();
        }

        /// <summary>
        /// The effective security is recomputed every time its tab becomes the selected page, not
        /// only once when it is built.
        /// </summary>
        private void m_propertyTabControl_Selected(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Guards against a null page or an empty page before indexing Controls[0].
            if (e.Page == null || e.Page.Controls.Count < 1)
                return;

            EntityEffectiveSecurityControl effectiveSecurityControl = e.Page.Controls[0] as EntityEffectiveSecurityControl;
            if (effectiveSecurityControl != null)
            {
                effectiveSecurityControl.UpdateEffectiveSecurity();
            }   
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Cancel closes the dialog through its DialogResult. OK has no DialogResult and acts only
        /// through its click handler. AcceptButton and CancelButton map Enter and Esc to these two
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemPropertiesForm));
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_propertyTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.SuspendLayout();
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_propertyTabControl
            // 
            resources.ApplyResources(this.m_propertyTabControl, "m_propertyTabControl");
            this.m_propertyTabControl.Name = "m_propertyTabControl";
            this.m_propertyTabControl.SelectedTabPageIndex = 0;
            this.m_propertyTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.m_propertyTabControl_Selected);
            // 
            // ItemPropertiesForm
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_propertyTabControl);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_helpButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ItemPropertiesForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);
        }
    }
}
