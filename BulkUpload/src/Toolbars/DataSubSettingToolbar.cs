/*
 * Shows one bar with a label and a combo box of nine resource strings for choosing which kind of
 * data to show. A pick in the editor is copied to the bar item's EditValue only when it is
 * non-empty and differs from the current value. Each EditValue change, whether from the user or
 * from the ItemCaption setter, is forwarded as FilterValueChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace BulkUpload.Toolbars
{
    /// <summary>
    /// Toolbar with one combo box that picks which kind of data is shown. Every change is reported
    /// through FilterValueChanged.
    /// </summary>
    public class DataSubSettingToolbar : UserControl
    {
        public DataSubSettingToolbar()
        {
            InitializeComponent();

            // Bar images come from the shared ImageMgr list.
            dataFiltersBarManager.Images = ImageMgr.Instance.Images;
        }

        #region Event

        /// <summary>
        /// Raised whenever chooseDataBarEditItem's EditValue changes, including through the
        /// ItemCaption setter.
        /// </summary>
        public event EventHandler FilterValueChanged;

        /// <summary>
        /// The sender passed on is the bar item, not the combo editor.
        /// </summary>
        private void chooseDataBarEditItem_EditValueChanged(object sender, EventArgs e)
        {
            if (FilterValueChanged != null)
            {
                FilterValueChanged(sender, e);
            }
        }

        private void repositoryItemComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Senders other than a ComboBoxEdit are ignored.
            var editBox = sender as DevExpress.XtraEditors.ComboBoxEdit;
            if (editBox != null)
            {
                var cmdText = editBox.EditValue.ToString();
                // The write is skipped when the chosen text already equals the bar item's value.
                // Empty text is never copied.
                if (!string.IsNullOrEmpty(cmdText) && cmdText != Convert.ToString(chooseDataBarEditItem.EditValue))
                {
                    // This write raises chooseDataBarEditItem_EditValueChanged, which forwards
                    // FilterValueChanged.
                    chooseDataBarEditItem.EditValue = cmdText;
                }
            }
        }

        #endregion

        #region Custom Property

        /// <summary>
        /// Exposes the bar item itself, so callers can also subscribe to it or restyle it.
        /// </summary>
        public DevExpress.XtraBars.BarEditItem EditItem
        {
            get { return chooseDataBarEditItem; }
        }

        /// <summary>
        /// Reads and writes the bar item's edit value directly. Setting it goes through the same
        /// change path as a user selection.
        /// </summary>
        public object ItemCaption
        {
            get { return chooseDataBarEditItem.EditValue; }
            set { chooseDataBarEditItem.EditValue = value; }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private BarManager dataFiltersBarManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar chooseTypeBar;
        private BarStaticItem typeBarStaticItem;
        private BarEditItem chooseDataBarEditItem;
        private RepositoryItemComboBox repositoryItemComboBox;

        /// <summary>
        /// Disposing the container also releases the bar manager created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. It fills the combo with nine resource strings and disables text editing,
        /// so only listed entries can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (DataSubSettingToolbar));
            dataFiltersBarManager = new BarManager(components);
            chooseTypeBar = new Bar();
            typeBarStaticItem = new BarStaticItem();
            chooseDataBarEditItem = new BarEditItem();
            repositoryItemComboBox = new RepositoryItemComboBox();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize) dataFiltersBarManager).BeginInit();
            ((System.ComponentModel.ISupportInitialize) repositoryItemComboBox).BeginInit();
            SuspendLayout();

            dataFiltersBarManager.AllowShowToolbarsPopup = false;
            dataFiltersBarManager.Bars.AddRange(new[] {chooseTypeBar});
            dataFiltersBarManager.DockControls.Add(barDockControlTop);
            dataFiltersBarManager.DockControls.Add(barDockControlBottom);
            dataFiltersBarManager.DockControls.Add(barDockControlLeft);
            dataFiltersBarManager.DockControls.Add(barDockControlRight);
            dataFiltersBarManager.Form = this;
            dataFiltersBarManager.Items.AddRange(new BarItem[] {typeBarStaticItem, chooseDataBarEditItem});
            dataFiltersBarManager.MaxItemId = 2;
            dataFiltersBarManager.RepositoryItems.AddRange(new RepositoryItem[] {repositoryItemComboBox});

            chooseTypeBar.BarName = "Data Filters";
            chooseTypeBar.DockCol = 0;
            chooseTypeBar.DockRow = 0;
            chooseTypeBar.DockStyle = BarDockStyle.Top;
            chooseTypeBar.LinksPersistInfo.AddRange(new[]
                                                        {
                                                            new LinkPersistInfo(typeBarStaticItem),
                                                            new LinkPersistInfo(BarLinkUserDefines.Width,
                                                                                chooseDataBarEditItem, "", false,
                                                                                true, true, 230)
                                                        });
            chooseTypeBar.OptionsBar.AllowQuickCustomization = false;
            chooseTypeBar.OptionsBar.DrawDragBorder = false;
            chooseTypeBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(chooseTypeBar, "chooseTypeBar");

            typeBarStaticItem.Border = BorderStyles.NoBorder;
            resources.ApplyResources(typeBarStaticItem, "typeBarStaticItem");
            typeBarStaticItem.Id = 0;
            typeBarStaticItem.Name = "typeBarStaticItem";
            typeBarStaticItem.TextAlignment = StringAlignment.Near;

            resources.ApplyResources(chooseDataBarEditItem, "chooseDataBarEditItem");
            chooseDataBarEditItem.Edit = repositoryItemComboBox;
            chooseDataBarEditItem.Id = 1;
            chooseDataBarEditItem.Name = "chooseDataBarEditItem";
            chooseDataBarEditItem.EditValueChanged += chooseDataBarEditItem_EditValueChanged;

            resources.ApplyResources(repositoryItemComboBox, "repositoryItemComboBox");
            repositoryItemComboBox.Buttons.AddRange(new[] {new EditorButton(ButtonPredefines.Combo)});
            repositoryItemComboBox.DropDownRows = 9;
            repositoryItemComboBox.ImmediatePopup = true;
            repositoryItemComboBox.Items.AddRange(new object[]
                                                      {
                                                          resources.GetString("repositoryItemComboBox.Items"),
                                                          resources.GetString("repositoryItemComboBox.Items1"),
                                                          resources.GetString("repositoryItemComboBox.Items2"),
                                                          resources.GetString("repositoryItemComboBox.Items3"),
                                                          resources.GetString("repositoryItemComboBox.Items4"),
                                                          resources.GetString("repositoryItemComboBox.Items5"),
                                                          resources.GetString("repositoryItemComboBox.Items6"),
                                                          resources.GetString("repositoryItemComboBox.Items7"),
                                                          resources.GetString("repositoryItemComboBox.Items8")
                                                      });
            repositoryItemComboBox.Name = "repositoryItemComboBox";
            repositoryItemComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
            repositoryItemComboBox.SelectedValueChanged += repositoryItemComboBox_SelectedValueChanged;

            AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "DataSubSettingToolbar";
            ((System.ComponentModel.ISupportInitialize) dataFiltersBarManager).EndInit();
            ((System.ComponentModel.ISupportInitialize) repositoryItemComboBox).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
