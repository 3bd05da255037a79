/*
 * Lets the user choose one routing from a list shown by name in a combo box, starting with a
 * preselected one. The constructor fills the combo box with each routing's name in list order and
 * selects the entry whose Id matches the preselected routing. The selection-changed handler maps
 * the chosen text back to a routing by name and stores it, and the caller reads SelectedRouting
 * after the dialog closes with OK.
 */
using System;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using DA = Connectivity.Services.ChangeOrder;
using System.Collections.Generic;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Dialog class whose main purpose is select a routing to be used in resolving the disposition of a Change Order.
    /// </summary>
    public class SelectRoutingDialog : ExplorerDialog
    {
        #region Fields

        List<DA.Routing> m_allRoutings = new List<DA.Routing>();
        DA.Routing m_selectedRouting;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.ComboBoxEdit m_routingComboBox;
        private System.Windows.Forms.Label m_selectCOLabel;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnHelp;

        #endregion

		#region	Constructor

		/// <summary>
		/// Leaves the routing list empty, SelectedRouting null and the combo box without items.
		/// </summary>
		public SelectRoutingDialog()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedRouting">The routing that is selected by default.</param>
        /// <param name="allRoutings">The list of all routings.</param>
        public SelectRoutingDialog(DA.Routing selectedRouting, List<DA.Routing> allRoutings)
        {
            // selectedRouting is dereferenced once for each routing in the list, so it must not be
            // null unless allRoutings is empty.
            InitializeComponent();
            m_allRoutings = allRoutings;
            m_selectedRouting = selectedRouting;
            m_routingComboBox.Properties.Items.Clear();
            m_routingComboBox.Tag = m_allRoutings;
            int i = 0;
            while (i < m_allRoutings.Count)
            {
                DA.Routing routing = m_allRoutings[i];
                m_routingComboBox.Properties.Items.Add(routing.Name);
                // Item i lines up with m_allRoutings[i] because both lists grow in step; if no Id
                // matches, nothing is preselected while SelectedRouting still holds the routing
                // that was passed in.
                if (routing.Id == this.m_selectedRouting.Id) m_routingComboBox.SelectedItem = m_routingComboBox.Properties.Items[i];
                i++;
            }
        }

        #endregion

		#region	Properties

        /// <summary>
        /// Gets or sets the Selected Routing.
        /// </summary>
		public DA.Routing SelectedRouting
		{
			get
			{
				return m_selectedRouting;
			}
			set
			{
				m_selectedRouting = value;
			}
		}

		#endregion

		#region	Methods
        /// <summary>
		/// Calls the corresponding W help file of this dialog box.
        /// </summary>
        /// <param name="sender">Object sending the event. But not used.</param>
        /// <param name="e">Data related to the event. Not used.</param>
        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

		/// <summary>
		/// Eventhandler for combobox selection. Changes the current routing selection with the selection from combobox.
		/// </summary>
		/// <param name="sender">Object sending the event. But not used.</param>
		/// <param name="e">Data related to the event. Not used.</param>
        private void m_routingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches by name rather than position and scans to the end, so if two routings share
            // a name the last one wins; if none matches, the previous selection stays.
            int i = 0;
            while( i < m_allRoutings.Count )
            {                
                DA.Routing routing = ( DA.Routing )m_allRoutings[i];
                if ( m_routingComboBox.Text == routing.Name ) m_selectedRouting = routing;
                i++;
            }
        }
		
		#endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK and Cancel close through their DialogResult values, so there is no OK handler; the
        /// hidden text editor means only listed names can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectRoutingDialog));
            this.m_routingComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_selectCOLabel = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_routingComboBox
            // 
            resources.ApplyResources(this.m_routingComboBox, "m_routingComboBox");
            this.m_routingComboBox.Name = "m_routingComboBox";
            this.m_routingComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_routingComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_routingComboBox.SelectedIndexChanged += new System.EventHandler(this.m_routingComboBox_SelectedIndexChanged);
            // 
            // m_selectCOLabel
            // 
            resources.ApplyResources(this.m_selectCOLabel, "m_selectCOLabel");
            this.m_selectCOLabel.Name = "m_selectCOLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_selectCOLabel, ((bool)(resources.GetObject("m_selectCOLabel.ShowHelp"))));
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnOK, ((bool)(resources.GetObject("m_btnOK.ShowHelp"))));
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // SelectRoutingDialog
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_selectCOLabel);
            this.Controls.Add(this.m_routingComboBox);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectRoutingDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_routingComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
