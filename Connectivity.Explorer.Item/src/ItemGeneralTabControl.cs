/*
 * Fills a read-only properties tab for one item. InitializeControl passes the view model to
 * GetGeneralInformation, which sets the item's icon and name, its controlling change order, and
 * the date and user of its last change. The change order comes from a service lookup by the item's
 * master ID, made only when the item is marked as controlled by a change order. The tab has
 * nothing to save: it always reports itself visible, valid to dismiss and successful on update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item.ViewModel;

using Connectivity.Application.VaultBase;

using Connectivity.Explorer.Document;
using System.Resources;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// General properties tab showing the item's name, its controlling change order and its last
    /// change date and user.
    /// </summary>
    public class ItemGeneralTabControl : TabPageControl, IItemProperty
    {
        private System.ComponentModel.IContainer components;
        private PictureBox m_itemPictureBox;
        private Label m_itemNameLabel;
        private HeaderLabelControl m_headerLabelControl1;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel4;
        private System.Windows.Forms.ToolTip m_toolTip;
        private Label m_changeOrderText;
        private Label m_changeOrderLabel;
        private Label m_lastModifiedText;
        private Label m_lastModifiedLabel;
        private HeaderLabelControl m_headerLabelControl2;
        private Label m_lastModifiedByText;
        private Label m_lastModifiedByLabel;

        public ItemGeneralTabControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model and its Item are dereferenced without a null check, so both must be set.
        /// </summary>
        private void GetGeneralInformation(ViewModel.ItemProperties itemPropertiesViewModel)
        {            
            // Every item gets the same icon, whatever its data.
            this.m_itemPictureBox.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds32.ImageItem);
            this.m_itemNameLabel.Text = itemPropertiesViewModel.Item.Name;

            // Both header labels are blanked, replacing any text the resources applied.
            this.m_headerLabelControl1.Text = string.Empty;
            // Stays null when the item is not controlled, when the lookup fails, or when the link
            // count is anything other than one.
            ChangeOrder changeOrder = null;
            // The server is queried only for items marked as controlled by a change order.
            if (itemPropertiesViewModel.Item.ControlledByChangeOrder == true)
            {
                // Any service failure is swallowed, which leaves the change order field blank.
                try
                {
                    List<ChangeOrderItemRevision> arrayCOItemRevisions = COServices.Instance.GetChangeOrderItemRevisionsByItemId(ConnectionManager.Instance.Connection, itemPropertiesViewModel.Item.MasterID);
                    // A change order is shown only when exactly one link exists. A null list, no
                    // links or several links all leave the field blank.
                    if (arrayCOItemRevisions != null && arrayCOItemRevisions.Count == 1)
                    {
                         ChangeOrderItemRevision itemRevision = arrayCOItemRevisions[0];
                         changeOrder = itemRevision.ChangeOrder;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Shows the change order's Name, or an empty string when none was found.
            this.m_changeOrderText.Text = changeOrder != null ? changeOrder.Name : "";
            this.m_headerLabelControl2.Text = string.Empty;
            // Formatted with the current culture.
            this.m_lastModifiedText.Text = itemPropertiesViewModel.Item.LastModDate.ToString();

            this.m_lastModifiedByText.Text = itemPropertiesViewModel.Item.LastModUserName;
        }

        public override string Label
        {
            get
            {
                // The tab title comes from a localized resource string.
                return Resource.ItemProperty_GeneralTabPage;
            }
        }

        // set help context
        public override string HelpContext
        {
            get
            {
                // Names the help topic opened for this tab.
                return "ID_PropertiesCommandItemGeneral.htm";
            }
        }

        /// <summary>
        /// This tab has nothing to save, so it always reports success.
        /// </summary>
        public void UpdateInformation(ref bool isOk)
        {
            isOk = true;
        }

        /// <summary>
        /// Because this is an explicit interface implementation, it is reached only through
        /// IItemProperty and leaves the control's own Visible property untouched.
        /// </summary>
        bool IItemProperty.Visible { get { return true; } }

        /// <summary>
        /// Each call refills every label and repeats the server query, so calling it again
        /// refreshes the tab.
        /// </summary>
        public void InitializeControl(ViewModel.ItemProperties itemPropertiesViewModel)
        {
            GetGeneralInformation(itemPropertiesViewModel);
        }

        /// <summary>
        /// This tab never blocks the dialog from closing.
        /// </summary>
        public bool ValidateToDismiss
        {
            get
            {
                return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Text, positions and sizes come from the resource file, not from code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemGeneralTabControl));
            this.m_itemPictureBox = new System.Windows.Forms.PictureBox();
            this.m_itemNameLabel = new System.Windows.Forms.Label();
            this.m_headerLabelControl1 = new Connectivity.Common.HeaderLabelControl();
            this.m_tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_changeOrderText = new System.Windows.Forms.Label();
            this.m_changeOrderLabel = new System.Windows.Forms.Label();
            this.m_lastModifiedText = new System.Windows.Forms.Label();
            this.m_lastModifiedLabel = new System.Windows.Forms.Label();
            this.m_headerLabelControl2 = new Connectivity.Common.HeaderLabelControl();
            this.m_lastModifiedByText = new System.Windows.Forms.Label();
            this.m_lastModifiedByLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_itemPictureBox
            // 
            resources.ApplyResources(this.m_itemPictureBox, "m_itemPictureBox");
            this.m_itemPictureBox.Name = "m_itemPictureBox";
            this.m_itemPictureBox.TabStop = false;
            // 
            // m_itemNameLabel
            // 
            resources.ApplyResources(this.m_itemNameLabel, "m_itemNameLabel");
            this.m_itemNameLabel.Name = "m_itemNameLabel";
            this.m_itemNameLabel.UseCompatibleTextRendering = true;
            // 
            // m_headerLabelControl1
            // 
            resources.ApplyResources(this.m_headerLabelControl1, "m_headerLabelControl1");
            this.m_headerLabelControl1.Name = "m_headerLabelControl1";
            // 
            // m_tableLayoutPanel4
            // 
            resources.ApplyResources(this.m_tableLayoutPanel4, "m_tableLayoutPanel4");
            this.m_tableLayoutPanel4.Name = "m_tableLayoutPanel4";
            // 
            // m_changeOrderText
            // 
            resources.ApplyResources(this.m_changeOrderText, "m_changeOrderText");
            this.m_changeOrderText.Name = "m_changeOrderText";
            // 
            // m_changeOrderLabel
            // 
            resources.ApplyResources(this.m_changeOrderLabel, "m_changeOrderLabel");
            this.m_changeOrderLabel.Name = "m_changeOrderLabel";
            // 
            // m_lastModifiedText
            // 
            resources.ApplyResources(this.m_lastModifiedText, "m_lastModifiedText");
            this.m_lastModifiedText.Name = "m_lastModifiedText";
            // 
            // m_lastModifiedLabel
            // 
            resources.ApplyResources(this.m_lastModifiedLabel, "m_lastModifiedLabel");
            this.m_lastModifiedLabel.Name = "m_lastModifiedLabel";
            // 
            // m_headerLabelControl2
            // 
            resources.ApplyResources(this.m_headerLabelControl2, "m_headerLabelControl2");
            this.m_headerLabelControl2.Name = "m_headerLabelControl2";
            // 
            // m_lastModifiedByText
            // 
            resources.ApplyResources(this.m_lastModifiedByText, "m_lastModifiedByText");
            this.m_lastModifiedByText.Name = "m_lastModifiedByText";
            // 
            // m_lastModifiedByLabel
            // 
            resources.ApplyResources(this.m_lastModifiedByLabel, "m_lastModifiedByLabel");
            this.m_lastModifiedByLabel.Name = "m_lastModifiedByLabel";
            // 
            // ItemGeneralTabControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_lastModifiedByText);
            this.Controls.Add(this.m_lastModifiedByLabel);
            this.Controls.Add(this.m_lastModifiedText);
            this.Controls.Add(this.m_lastModifiedLabel);
            this.Controls.Add(this.m_headerLabelControl2);
            this.Controls.Add(this.m_changeOrderText);
            this.Controls.Add(this.m_changeOrderLabel);
            this.Controls.Add(this.m_headerLabelControl1);
            this.Controls.Add(this.m_itemNameLabel);
            this.Controls.Add(this.m_itemPictureBox);
            this.Name = "ItemGeneralTabControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_itemPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
