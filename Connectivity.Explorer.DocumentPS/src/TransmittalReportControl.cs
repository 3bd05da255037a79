/*
 * A DevExpress user control that lets the user choose a report template from a most-recently-used
 * list and decide whether to append the report. The constructor fills the combo box from the
 * FrequentlyUsedTemplatePathes singleton, adds three fixed entries at the end, and selects the
 * first entry. When the user picks an entry, the handler asks it for a path. A null path restores
 * the previous choice; any other path moves that path to the top, and the list is trimmed to ten
 * used paths. ValidateSelectedTemplate is the step that stores the checkbox state as a preference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.User;
using Label = System.Windows.Forms.Label;

namespace Connectivity.Explorer.DocumentPS
{
    public class TransmittalReportControl : XtraUserControl
    {
        /// <summary>
        /// Entry that was selected before the latest change; the handler falls back to it when the
        /// picked entry returns no path.
        /// </summary>
        ITemplateItem m_currentSelectedItem = null;
        /// <summary>
        /// Set while code changes the combo items or selection itself, so SelectedIndexChanged
        /// returns at once instead of re-entering.
        /// </summary>
        bool m_lockSelectionChanged = false;
        /// <summary>
        /// Keyed by lower-cased DisplayPath, so lookups ignore case; the separator and both open
        /// entries are stored here too.
        /// </summary>
        Dictionary<string, ITemplateItem> m_pathToItem = new Dictionary<string, ITemplateItem>();

        private IContainer components = null;
        private ComboBoxEdit m_reportTemplatePathesComboBox;
        private Label label1;
        private CheckEdit m_appendReport;

        public TransmittalReportControl()
        {
            InitializeComponent();
            InitializeTemplatePathesComboBoxes();

            // Restores the stored checkbox state; it is false when no preference has been saved.
            m_appendReport.Checked = Library.ApplicationPreferences.Get(PREFERENCE_CATEGORY, PREFERENCE_TRANSMITTAL_REPOART, false);

            // The tooltip text is filled in by ToolTipController_GetActiveObjectInfo.
            m_reportTemplatePathesComboBox.ToolTipController = new DevExpress.Utils.ToolTipController();
            m_reportTemplatePathesComboBox.ToolTipController.GetActiveObjectInfo += ToolTipController_GetActiveObjectInfo;
        }

        public bool AppendReportToPackage
        {
            get { return m_appendReport.Checked; }
        }

        public TemplatePath SelectedTemplatePath
        {
            get
            {
                ITemplateItem item = m_reportTemplatePathesComboBox.SelectedItem as ITemplateItem;
                // Compares paths with exact, case-sensitive equality; List.Find returns null when
                // no stored path matches the selected entry's DisplayPath.
                return FrequentlyUsedTemplatePathes.Instance.Pathes.Find(p => { return p.Path == item.DisplayPath; });
            }
        }

        /// <summary>
        /// Fails only when appending is checked and the selected entry's path does not validate;
        /// only a passing check saves the checkbox state.
        /// </summary>
        public bool ValidateSelectedTemplate()
        {
            ITemplateItem item = m_reportTemplatePathesComboBox.SelectedItem as ITemplateItem;
            if(m_appendReport.Checked && !item.ValidatePath())
            {
                Library.ShowError(string.Format(Resource.templateNotFoundMessage, item.DisplayPath), Resource.templateNotFoundTitle);
                m_reportTemplatePathesComboBox.Focus();
                return false;
            }
            Library.ApplicationPreferences.Set(PREFERENCE_CATEGORY, PREFERENCE_TRANSMITTAL_REPOART, m_appendReport.Checked);
            return true;
        }

        private void InitializeTemplatePathesComboBoxes()
        {
            // Starts empty so the list is built only from the stored paths and the fixed entries.
            m_reportTemplatePathesComboBox.Properties.Items.Clear();

            if(FrequentlyUsedTemplatePathes.Instance.Pathes.Count == 0)
            {
                //The template path is not saved in the application preference, add the default one
                TemplatePath defaultPath = TransmittalReportUtils.GetDefaultTemplatePath();
                ITemplateItem item = null;
                if(defaultPath.PathType == TemplatePathType.Local)
                {
                    item = new LocalTemplateItem(defaultPath);
                }
                else
                {
                    item = new VaultTemplateItem(defaultPath);
                }

                // An empty default path is not added, so the list then starts with the separator,
                // and index 0 selects it.
                if(!string.IsNullOrEmpty(defaultPath.Path))
                {
                    FrequentlyUsedTemplatePathes.Instance.AddTemplatePath(defaultPath);
                    m_reportTemplatePathesComboBox.Properties.Items.Add(item);
                    m_pathToItem[item.DisplayPath.ToLower()] = item;
                }
            }
            else
            {
                foreach(TemplatePath path in FrequentlyUsedTemplatePathes.Instance.Pathes)
                {
                    ITemplateItem item = null;
                    if(path.PathType == TemplatePathType.Local)
                    {
                        item = new LocalTemplateItem(path);
                    }
                    else
                    {
                        item = new VaultTemplateItem(path);
                    }
                    m_reportTemplatePathesComboBox.Properties.Items.Add(item);
                    m_pathToItem[item.DisplayPath.ToLower()] = item;
                }
            }

            // These three fixed entries always stay at the end of the list; the trimming in the
            // selection handler counts back from them.
            ITemplateItem separatorItem = new SeparatorTemplateItem();
            m_reportTemplatePathesComboBox.Properties.Items.Add(separatorItem);
            m_pathToItem[separatorItem.DisplayPath.ToLower()] = separatorItem;

            ITemplateItem openFromVaultItem = new OpenFromVaultTemplateItem();
            m_reportTemplatePathesComboBox.Properties.Items.Add(openFromVaultItem);
            m_pathToItem[openFromVaultItem.DisplayPath.ToLower()] = openFromVaultItem;

            ITemplateItem openFromLocalItem = new OpenFromLocalTemplateItem();
            m_reportTemplatePathesComboBox.Properties.Items.Add(openFromLocalItem);
            m_pathToItem[openFromLocalItem.DisplayPath.ToLower()] = openFromLocalItem;

            // Locked so that setting SelectedIndex does not run the handler and call
            // GetSelectedPath on the first entry.
            m_lockSelectionChanged = true;
            m_currentSelectedItem = (m_reportTemplatePathesComboBox.Properties.Items[0] as ITemplateItem);
            m_reportTemplatePathesComboBox.SelectedIndex = 0;
            m_lockSelectionChanged = false;
        }

        private void m_reportTemplatePathesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if(m_lockSelectionChanged)
                {
                    return;
                }

                var item = m_reportTemplatePathesComboBox.SelectedItem as ITemplateItem;
                if(item == null)
                {
                    return;
                }

                // Removing, inserting and reselecting items below would raise this event again, so
                // the lock is held until the finally block.
                m_lockSelectionChanged = true;

                // The entry decides which path it stands for; null means nothing was chosen, and
                // the previous selection is kept.
                TemplatePath notUsedPath = item.GetSelectedPath();
                ITemplateItem selectedItem = null;
                if(notUsedPath == null)
                {
                    selectedItem = m_currentSelectedItem;
                }
                else
                {
                    // A path already in the list is removed and reinserted at index 0, so a reused
                    // path moves to the front instead of appearing twice.
                    if(m_pathToItem.ContainsKey(notUsedPath.Path.ToLower()))
                    {
                        selectedItem = m_pathToItem[notUsedPath.Path.ToLower()];
                        m_reportTemplatePathesComboBox.Properties.Items.Remove(selectedItem);//remove it from the combo box for now
                    }
                    else if(notUsedPath.PathType == TemplatePathType.Local)
                    {
                        selectedItem = new LocalTemplateItem(notUsedPath);
                    }
                    else
                    {
                        selectedItem = new VaultTemplateItem(notUsedPath);
                    }

                    // The path is also recorded in the shared frequently-used list, not only in
                    // the combo box.
                    FrequentlyUsedTemplatePathes.Instance.AddTemplatePath(notUsedPath);
                    m_reportTemplatePathesComboBox.Properties.Items.Insert(0, selectedItem);
                    m_pathToItem[selectedItem.DisplayPath.ToLower()] = selectedItem;

                    // Example: ten used paths plus three fixed entries give 13 items; a new path
                    // makes 14, and index 14 - 4 = 10 is the oldest used path, just above the
                    // separator. It is removed from both the combo box and the map.
                    if(m_reportTemplatePathesComboBox.Properties.Items.Count > 13)//10 used path + separator + open from vault + open from local
                    {
                        ITemplateItem lastItem = m_reportTemplatePathesComboBox.Properties.Items[m_reportTemplatePathesComboBox.Properties.Items.Count - 4] as ITemplateItem;
                        m_reportTemplatePathesComboBox.Properties.Items.Remove(lastItem);
                        m_pathToItem.Remove(lastItem.DisplayPath.ToLower());
                    }
                }

                m_currentSelectedItem = selectedItem;
            }
            catch(Exception ex)
            {
                Library.ShowError(ex, null);
            }
            finally
            {
                // This runs after an error too, so the combo box always shows
                // m_currentSelectedItem, even if a fixed entry was clicked and returned no path.
                if(m_currentSelectedItem != null)
                {
                    m_reportTemplatePathesComboBox.SelectedItem = m_currentSelectedItem;
                }
                m_lockSelectionChanged = false;
            }
        }

        /// <summary>
        /// Gives a tooltip only for the combo box, and only while an item is selected; the text is
        /// the item's ToString.
        /// </summary>
        private void ToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if(e.SelectedControl != m_reportTemplatePathesComboBox || m_reportTemplatePathesComboBox.SelectedItem == null)
            {
                return;
            }
            var di = new DevExpress.Utils.ToolTipControlInfo(m_reportTemplatePathesComboBox, m_reportTemplatePathesComboBox.SelectedItem.ToString());
            e.Info = di;
        }

        /// <summary>
        /// Disposes designer-created components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the size, position and text of each control come from the resource
        /// file, and the combo box text cannot be typed into.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TransmittalReportControl));
            m_reportTemplatePathesComboBox = new ComboBoxEdit();
            label1 = new Label();
            m_appendReport = new CheckEdit();
            ((ISupportInitialize)m_reportTemplatePathesComboBox.Properties).BeginInit();
            ((ISupportInitialize)m_appendReport.Properties).BeginInit();
            SuspendLayout();
            //
            // m_reportTemplatePathesComboBox
            //
            resources.ApplyResources(m_reportTemplatePathesComboBox, "m_reportTemplatePathesComboBox");
            m_reportTemplatePathesComboBox.Name = "m_reportTemplatePathesComboBox";
            m_reportTemplatePathesComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("m_reportTemplatePathesComboBox.Properties.Buttons"))});
            m_reportTemplatePathesComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            m_reportTemplatePathesComboBox.SelectedIndexChanged += new EventHandler(m_reportTemplatePathesComboBox_SelectedIndexChanged);
            //
            // label1
            //
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            //
            // m_appendReport
            //
            resources.ApplyResources(m_appendReport, "m_appendReport");
            m_appendReport.Name = "m_appendReport";
            m_appendReport.Properties.AutoWidth = true;
            m_appendReport.Properties.Caption = resources.GetString("m_appendReport.Properties.Caption");
            //
            // TransmittalReportControl
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_reportTemplatePathesComboBox);
            Controls.Add(label1);
            Controls.Add(m_appendReport);
            Name = "TransmittalReportControl";
            ((ISupportInitialize)m_reportTemplatePathesComboBox.Properties).EndInit();
            ((ISupportInitialize)m_appendReport.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Constants
        /// <summary>
        /// Category and key under which the append-report checkbox state is stored in the
        /// application preferences.
        /// </summary>
        const string PREFERENCE_CATEGORY = "PackAndGoMainCategory";
        const string PREFERENCE_TRANSMITTAL_REPOART = "PackAndGoTransmittalReport";
        #endregion
    }
}
