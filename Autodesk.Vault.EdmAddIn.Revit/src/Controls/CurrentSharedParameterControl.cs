/*
 * Shows a shared parameters file path in a single-row strip that plugs in as an extension control.
 * The constructor puts the path in a value label that cuts long text with an ellipsis, and it adds
 * a tooltip holding the full path. ExtensionControl returns the control itself. The view model
 * setter only stores the value, and nothing here reads it back.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.ViewModels;
using System.Windows.Forms;

namespace Autodesk.Vault.EdmAddIn.Revit.Controls
{
	public class CurrentSharedParameterControl : UserControl, ISelectEntityExtensionControl
	{
		private SelectEntityExtensionViewModel _selectEntityViewModel;
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel _tableLayoutPanelAll;
		private Label _labelCurrentSharedParameters;
		private Label _labelCurrentSharedParametersValue;

		public CurrentSharedParameterControl(string currentSharedParametersFile)
		{
			InitializeComponent();
			_labelCurrentSharedParametersValue.Text = currentSharedParametersFile;

			ToolTip tt = new ToolTip();
			tt.SetToolTip(_labelCurrentSharedParametersValue, _labelCurrentSharedParametersValue.Text);
		}

		public Control ExtensionControl { get { return this; } }

		public SelectEntityExtensionViewModel SelectEntityViewModel
		{
			set { _selectEntityViewModel = value; }
		}

		private void CurrentSharedParameterControl_Paint(object sender, PaintEventArgs e)
		{

		}

		/// <summary>
		/// The designer container is disposed only on an explicit Dispose call, when disposing is
		/// true; the base cleanup runs in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrentSharedParameterControl));
			this._tableLayoutPanelAll = new System.Windows.Forms.TableLayoutPanel();
			this._labelCurrentSharedParameters = new System.Windows.Forms.Label();
			this._labelCurrentSharedParametersValue = new System.Windows.Forms.Label();
			this._tableLayoutPanelAll.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tableLayoutPanelAll
			// 
			resources.ApplyResources(this._tableLayoutPanelAll, "_tableLayoutPanelAll");
			this._tableLayoutPanelAll.Controls.Add(this._labelCurrentSharedParameters, 0, 0);
			this._tableLayoutPanelAll.Controls.Add(this._labelCurrentSharedParametersValue, 1, 0);
			this._tableLayoutPanelAll.Name = "_tableLayoutPanelAll";
			// 
			// _labelCurrentSharedParameters
			// 
			resources.ApplyResources(this._labelCurrentSharedParameters, "_labelCurrentSharedParameters");
			this._labelCurrentSharedParameters.Name = "_labelCurrentSharedParameters";
			// 
			// _labelCurrentSharedParametersValue
			// 
			resources.ApplyResources(this._labelCurrentSharedParametersValue, "_labelCurrentSharedParametersValue");
			this._labelCurrentSharedParametersValue.AutoEllipsis = true;
			this._labelCurrentSharedParametersValue.Name = "_labelCurrentSharedParametersValue";
			// 
			// CurrentSharedParameterControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._tableLayoutPanelAll);
			this.MaximumSize = new System.Drawing.Size(5000, 18);
			this.Name = "CurrentSharedParameterControl";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CurrentSharedParameterControl_Paint);
			this._tableLayoutPanelAll.ResumeLayout(false);
			this._tableLayoutPanelAll.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
