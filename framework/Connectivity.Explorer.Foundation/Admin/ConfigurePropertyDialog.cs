using System;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Foundation.Admin.Utils;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Foundation.Admin
{
    /// <summary>
    /// Creates or edits a property definition: its name, data type (chosen when it is created) and
    /// whether it is active, on a General tab, beside a Mapping tab that kinds of definitions
    /// without content-source mappings remove. OK checks the name; a new definition is saved by
    /// the dialog, an edited one by its caller.
    /// </summary>
    public class ConfigurePropertyDialog : XtraExplorerDialog
    {
        /// <summary> The texts of the dialog for a kind of definition. </summary>
        public class ViewModel
        {
            protected PropertyDefinitionViewModel m_propViewModel;

            public ViewModel(PropertyDefinitionViewModel propViewModel)
            {
                m_propViewModel = propViewModel;
            }

            public virtual string Caption
            {
                get { return m_propViewModel.EditMode == PropertyDefinitionViewModel.Mode.New ? "New Property" : "Edit Property"; }
            }
        }

        protected PropertyDefinitionViewModel m_viewModel;
        private readonly ViewModel m_localViewModel;
        private readonly TabControl m_tabControl;
        private readonly TabPage m_mappingTab;
        private readonly TextBox m_nameTextBox;
        private readonly ComboBox m_dataTypeComboBox;
        private readonly CheckBox m_activeCheckBox;
        private readonly Label m_errorLabel;

        private static readonly PropertyDefinition.EDataType[] s_dataTypes =
        {
            PropertyDefinition.EDataType.String, PropertyDefinition.EDataType.Float,
            PropertyDefinition.EDataType.Boolean, PropertyDefinition.EDataType.Timestamp,
        };

        public ConfigurePropertyDialog(PropertyDefinitionViewModel model)
        {
            m_viewModel = model;
            m_localViewModel = createLocalViewModel();
            Text = m_localViewModel.Caption;
            Width = 420;
            Height = 260;
            StartPosition = FormStartPosition.CenterParent;

            m_tabControl = new TabControl { Left = 10, Top = 10, Width = 385, Height = 160 };
            TabPage general = new TabPage("General");
            m_mappingTab = new TabPage("Mapping");
            m_tabControl.TabPages.Add(general);
            m_tabControl.TabPages.Add(m_mappingTab);

            general.Controls.Add(new Label { Text = "Name:", Left = 10, Top = 14, Width = 80 });
            m_nameTextBox = new TextBox { Left = 100, Top = 10, Width = 260, Text = model.DisplayName };
            general.Controls.Add(m_nameTextBox);
            general.Controls.Add(new Label { Text = "Data type:", Left = 10, Top = 44, Width = 80 });
            m_dataTypeComboBox = new ComboBox { Left = 100, Top = 40, Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true };
            m_dataTypeComboBox.Format += (sender, e) => e.Value = Connectivity.Request.Foundation.Shared.PropertyUtils.GetPropertyDataTypeName((PropertyDefinition.EDataType)e.ListItem);
            m_dataTypeComboBox.Items.AddRange(s_dataTypes.Cast<object>().ToArray());
            m_dataTypeComboBox.SelectedItem = s_dataTypes.Contains(model.DataType) ? (object)model.DataType : PropertyDefinition.EDataType.String;
            m_dataTypeComboBox.Enabled = model.EditMode == PropertyDefinitionViewModel.Mode.New;
            general.Controls.Add(m_dataTypeComboBox);
            m_activeCheckBox = new CheckBox { Text = "Active", Left = 100, Top = 70, Width = 200, Checked = model.Active };
            general.Controls.Add(m_activeCheckBox);
            m_errorLabel = new Label { Left = 10, Top = 100, Width = 350, AutoSize = false };
            general.Controls.Add(m_errorLabel);

            Button okButton = new Button { Text = "OK", Left = 235, Top = 180 };
            okButton.Click += (sender, e) => OnOk();
            Button cancelButton = new Button { Text = "Cancel", Left = 320, Top = 180, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_tabControl, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary> The dialog's texts; kinds of definitions give their own. </summary>
        protected virtual ViewModel createLocalViewModel()
        {
            return new ViewModel(m_viewModel);
        }

        /// <summary> Takes away the Mapping tab. </summary>
        protected void RemoveMappingTab()
        {
            m_tabControl.TabPages.Remove(m_mappingTab);
        }

        /// <summary> Puts the edited values into the model and checks them; a new definition is saved here. True when the dialog may close. </summary>
        public bool Apply()
        {
            m_viewModel.DisplayName = m_nameTextBox.Text;
            m_viewModel.DataType = (PropertyDefinition.EDataType)m_dataTypeComboBox.SelectedItem;
            m_viewModel.Active = m_activeCheckBox.Checked;
            string error = m_viewModel.ValidateDisplayName();
            if (error == null && m_viewModel.EditMode == PropertyDefinitionViewModel.Mode.New)
            {
                try
                {
                    m_viewModel.SaveChanges();
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            }
            m_errorLabel.Text = error ?? string.Empty;
            return error == null;
        }

        private void OnOk()
        {
            if (!Apply())
                return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
