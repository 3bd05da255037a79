/*
 * Shows a dialog that edits the watermark text of one lifecycle state as an ordered list of at
 * most three entries. Each entry is either a property definition from the ITEM or FILE class,
 * picked from an image combo box, or a free-text string typed by the user. The constructor reads
 * the current selection from the proxy of the watermarking parameter and builds the available
 * property lists from it. Add, delete and move handlers keep the list box, the available lists and
 * the combo box in step, and they call UpdateAllButtonsEnabled to refresh which actions are
 * allowed. The OK handler writes the list back into the proxy arrays and the parameter's display
 * text.
 */
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Autodesk.Connectivity.WebServices;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item.Utils;
using ErrorProvider = System.Windows.Forms.ErrorProvider;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item.Admin
{
    public partial class WatermarkTextEntryDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Kept in step with the combo box: the add handler removes a definition from it, and the
        /// delete handler appends the definition back.
        /// </summary>
        private List<WatermarkPropDef> m_availableItemWatermarkPropDefs = null; //this is the unselected item WatermarkPropDef
        private List<WatermarkPropDef> m_availableFileWatermarkPropDefs = null; //this is the unselected file WatermarkPropDef
        /// <summary>
        /// Complete lookup lists, never changed after construction; saved entries are resolved
        /// against these because a definition already in use is, by construction, missing from the
        /// available lists.
        /// </summary>
        private List<WatermarkPropDef> m_allItemWatermarkPropDefs = null; //this is the all item WatermarkPropDef
        private List<WatermarkPropDef> m_allFileWatermarkPropDefs = null; //this is the all file WatermarkPropDef
        /// <summary>
        /// The proxy of this object supplies the saved selection at construction, and the OK
        /// handler overwrites its four parallel arrays.
        /// </summary>
        private WatermarkingParameter m_wtParaExpObj;
        /// <summary>
        /// Upper bound on free-text length, checked both in the TextChanged handler and when the
        /// add button's state is refreshed.
        /// </summary>
        private int m_maxLength;
        /// <summary>
        /// Pixel inset used for both the image and the text position when an entry is owner-drawn.
        /// </summary>
        private const int listBoxItemDefaultMargin = 5;

        /// <summary>
        /// Initializes a new instance of the WatermarkTextEntryDialog class.
        /// </summary>
        public WatermarkTextEntryDialog(WatermarkingParameter wtParaExpObj, int maxLength)
        {
            // Must run first, because every control used below is created inside it.
            InitializeComponent();

            // Setting this raises OnRadioButtonCheckedChanged, which enables the combo box and
            // disables the free-text box, so the dialog opens in property mode.
            m_propertyRadioButton.Checked = true;
            m_wtParaExpObj = wtParaExpObj;
            m_maxLength = maxLength;
            // The caption from the resources serves as a prefix, and the state name is appended to
            // it.
            this.Text = this.Text + m_wtParaExpObj.StateName;
            // Each available list is derived from its full list, so the full list must be loaded
            // before it.
            m_allItemWatermarkPropDefs = WatermarkUtils.GetWatermarkPropDefs("ITEM");
            m_availableItemWatermarkPropDefs = GetAvailableWatermarkPropDefs("ITEM", m_allItemWatermarkPropDefs);
            m_allFileWatermarkPropDefs = WatermarkUtils.GetWatermarkPropDefs("FILE");
            m_availableFileWatermarkPropDefs = GetAvailableWatermarkPropDefs("FILE", m_allFileWatermarkPropDefs);
            // The image list is filled before the combo box, because the combo entries are built
            // with this image list passed in.
            InitializeImageList();
            PopulateImageComboBox();
            // Runs after the combo box has been set up, because the item height is taken from the
            // combo box height.
            InitializeWatermarkDisplayListBox();
            SetToolTip();
            // Runs last, once the list box holds the saved entries, so that the OK, move and
            // delete buttons reflect them.
            UpdateAllButtonsEnabled();
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }
        /// <summary>
        /// Gets the available watermark property definitions.
        /// </summary>
        /// <param name="entityClassId">The entity class id.</param>
        /// <param name="wmPropDefs">The watermark property defs.</param>
        /// <returns></returns>
        private List<WatermarkPropDef> GetAvailableWatermarkPropDefs(string entityClassId, List<WatermarkPropDef> wmPropDefs)
        {
            // A null input list gives null rather than an empty list.
            if (wmPropDefs == null) {
                return null;
            }
            // PropertyDefId and EntClassIdArray are parallel arrays: index i pairs a property id
            // with its class.
            long[] propDefIds = m_wtParaExpObj.GetProxy().PropertyDefId;
            string[] entClassIds = m_wtParaExpObj.GetProxy().EntClassIdArray;
            List<WatermarkPropDef> availablePropDefs = new List<WatermarkPropDef>();

            foreach (WatermarkPropDef wmPropDef in wmPropDefs) {
                // Definitions with an id of zero or less are never offered.
                if (wmPropDef.VaultPropDef.Id > 0) {
                    bool isAvailable = true;

                    // The exclusion runs only when both arrays exist and have equal length;
                    // otherwise every definition with a positive id is available.
                    if ((propDefIds != null) && (entClassIds != null) && (propDefIds.Length == entClassIds.Length)) {
                        for (int i = 0; i < propDefIds.Length; i++) {
                            // Both the id and the class must match, so id 7 saved under "FILE"
                            // still leaves the ITEM definition with id 7 available.
                            if ((wmPropDef.VaultPropDef.Id == propDefIds[i]) && (entClassIds[i] == entityClassId)) {
                                isAvailable = false;
                                break;
                            }
                        }
                    }

                    if (isAvailable) {
                        availablePropDefs.Add(wmPropDef);
                    }
                }
            }
            return availablePropDefs;
        }
        /// <summary>
        /// Gets the watermark text property definition.
        /// </summary>
        /// <param name="propDefId">The prop def id.</param>
        /// <param name="entityClassId">The entity class id.</param>
        /// <returns></returns>
        private WatermarkPropDef GetWatermarkTextPropertyDefinition(long propDefId, string entityClassId)
        {
            // Stays null when the class is neither "ITEM" nor "FILE" (compared case-sensitively)
            // or when no definition has the id.
            WatermarkPropDef targetWtmPropDef = null;

            if (entityClassId == "ITEM") {
                foreach (WatermarkPropDef itemWtmPropDef in m_allItemWatermarkPropDefs) {
                    if (propDefId == itemWtmPropDef.VaultPropDef.Id) {
                        targetWtmPropDef = itemWtmPropDef;
                        break;
                    }
                }
            } else if (entityClassId == "FILE") {
                foreach (WatermarkPropDef fileWtmPropDef in m_allFileWatermarkPropDefs) {
                    if (propDefId == fileWtmPropDef.VaultPropDef.Id) {
                        targetWtmPropDef = fileWtmPropDef;
                        break;
                    }
                }
            }
            return targetWtmPropDef;
        }
        /// <summary>
        /// Initializes the watermark display list box.
        /// </summary>
        void InitializeWatermarkDisplayListBox()
        {
            // Rows are made two pixels shorter than the combo box. The draw handler places content
            // five pixels in from the row's top-left corner.
            m_watermarkTextDisplayListBox.ItemHeight = m_propertyImageComboBoxEdit.Height - 2;

            // Clearing first makes the rebuild start from an empty list.
            m_watermarkTextDisplayListBox.Items.Clear();

            long[] propDefIds = m_wtParaExpObj.GetProxy().PropertyDefId;
            string[] entClassIds = m_wtParaExpObj.GetProxy().EntClassIdArray;

            // Property entries are added in their saved order, and saved ids that no longer
            // resolve are skipped.
            if ((propDefIds != null) && (entClassIds != null) && (entClassIds.Length == propDefIds.Length)) {
                for (int i = 0; i < propDefIds.Length; i++) {
                    WatermarkPropDef wmPropDef = GetWatermarkTextPropertyDefinition(propDefIds[i], entClassIds[i]);
                    if (wmPropDef != null) {
                        m_watermarkTextDisplayListBox.Items.Add(wmPropDef);
                    }
                }
            }

            // Free texts are inserted at their saved ranks, which are absolute positions in the
            // whole list. For example, [P1, "abc", P2] is saved as ids [P1, P2], texts ["abc"] and
            // ranks [1]; the loop above rebuilds [P1, P2], and inserting at 1 restores [P1, "abc",
            // P2].
            string[] freeTexts = m_wtParaExpObj.GetProxy().FreeTextArray;
            int[] freeTextRanks = m_wtParaExpObj.GetProxy().FreeTextRankArray;

            if ((freeTexts != null) && (freeTextRanks != null)) {
                for (int i = 0; i < freeTexts.Length; i++) {
                    string freeText = freeTexts[i];
                    // Empty saved strings are skipped, and their ranks are ignored.
                    if (freeText != string.Empty) {
                        m_watermarkTextDisplayListBox.Items.Insert(freeTextRanks[i], freeText);
                    }
                }
            }
        }
        /// <summary>
        /// Initializes the image list.
        /// </summary>
        void InitializeImageList()
        {
            // The order of addition fixes the indices: 0 and 1 are the item and file images used
            // by the draw handler, and 2 to 5 are the button images assigned below.
            m_waterMarkImageList.Images.Add(FoundationImages.GetImage(FoundationImages.ImageIds16.Item));
            m_waterMarkImageList.Images.Add(FoundationImages.GetImage(FoundationImages.ImageIds16.File));
            m_waterMarkImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.PropertyMoveUp));
            m_waterMarkImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.PropertyMoveDown));
            m_waterMarkImageList.Images.Add(ItemImages.GetImage(ItemImages.ImageIds16.RemoveWaterMarkItem));
            m_waterMarkImageList.Images.Add(ItemImages.GetImage(ItemImages.ImageIds16.AddWaterMarkItem));
            // These indices must match the order of the Images.Add calls above.
            m_moveUpButton.ImageIndex = 2;
            m_moveDownButton.ImageIndex = 3;
            m_deleteButton.ImageIndex = 4;
            m_addButton.ImageIndex = 5;
        }
        /// <summary>
        /// Sets the tool tip.
        /// </summary>
        void SetToolTip()
        {
            // Gives the icon-only move, delete and add buttons their resource-based tooltip texts.
            string title = Resource.IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_MOVEUP;

            m_watermarkToolTip.SetToolTip(m_moveUpButton, title); //up

            string title1 = Resource.IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_MOVEDOWN;

            m_watermarkToolTip.SetToolTip(m_moveDownButton, title1); //down

            string title2 = Resource.IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_DELETE;

            m_watermarkToolTip.SetToolTip(m_deleteButton, title2); //delete

            string title3 = Resource.IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_BUTTON_TOOLTIP_ADD;

            m_watermarkToolTip.SetToolTip(m_addButton, title3); //add
        }
        /// <summary>
        /// Populates the image combo box.
        /// </summary>
        void PopulateImageComboBox()
        {
            // Built up front because it serves as the divider entry and also as a description key
            // when the selection is restored.
            string dividerFileProps = @"-- " + Resource.IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_FILEPROPERTIES + @" --";

            //get the current select item (WatermarkPropDef)
            ImageComboBoxItem currentSelectedImageComboBoxItem = null;
            // Index 0 is the first divider, or the first entry if there are no dividers, so it is
            // not worth remembering. A selection is kept only when the list has more than one
            // entry.
            if ((m_propertyImageComboBoxEdit.Properties.Items != null) && (m_propertyImageComboBoxEdit.Properties.Items.Count > 1) && (m_propertyImageComboBoxEdit.SelectedIndex != 0)) {
                currentSelectedImageComboBoxItem = (m_propertyImageComboBoxEdit.SelectedItem as ImageComboBoxItem);
            }

            //update the image combobox
            int toaltCount = 2 + m_availableItemWatermarkPropDefs.Count + m_availableFileWatermarkPropDefs.Count;
            // The capacity assumes both dividers are present; when a group is empty, fewer entries
            // are actually added.
            List<ImageComboBoxItem> imageComboBoxItems = new List<ImageComboBoxItem>(toaltCount);
            // A group and its divider are added only when the group has at least one available
            // definition, so an empty class shows no header.
            if (m_availableItemWatermarkPropDefs.Count > 0) {
                string dividerItemProps = @"-- " + Resource.IDS_ITEMLIFECYCLEWATERMARKTEXTDIALOG_ITEMPROPERTIES + @" --";
                ImageComboBoxItem imageComboBoxItem = new ImageComboBoxItem(dividerItemProps, dividerItemProps);
                imageComboBoxItems.Add(imageComboBoxItem);
                // Appends this group's entries after its divider; the list is passed by reference
                // and extended in place.
                WatermarkUtils.AddWatermarkPropDefsToComboBox(ref imageComboBoxItems, m_availableItemWatermarkPropDefs, m_waterMarkImageList);
            }
            if (m_availableFileWatermarkPropDefs.Count > 0) {
                ImageComboBoxItem imageComboBoxItem = new ImageComboBoxItem(dividerFileProps, dividerFileProps);
                imageComboBoxItems.Add(imageComboBoxItem);
                WatermarkUtils.AddWatermarkPropDefsToComboBox(ref imageComboBoxItems, m_availableFileWatermarkPropDefs, m_waterMarkImageList);
            }
            // Batching the clear, add and select steps between BeginUpdate and EndUpdate avoids
            // repainting for each change.
            m_propertyImageComboBoxEdit.Properties.Items.BeginUpdate();
            m_propertyImageComboBoxEdit.Properties.Items.Clear();
            m_propertyImageComboBoxEdit.Properties.Items.AddRange(imageComboBoxItems);
            // Resets the selection to the top entry; this may raise SelectedIndexChanged, which
            // refreshes the buttons.
            m_propertyImageComboBoxEdit.SelectedIndex = 0;
            m_propertyImageComboBoxEdit.Properties.Items.EndUpdate();

            //restore the current selected index
            if (currentSelectedImageComboBoxItem != null) {
                ImageComboBoxItem wtmPropItemToSelect = null;
                foreach (ImageComboBoxItem item in m_propertyImageComboBoxEdit.Properties.Items) {
                    // Entries are first matched by description.
                    if ((item != null) && (string.Compare(item.Description, currentSelectedImageComboBoxItem.Description) == 0)) {
                        // The file divider has no definition behind it, so a match on its
                        // description alone is enough.
                        if (string.Compare(currentSelectedImageComboBoxItem.Description, dividerFileProps) == 0) {
                            wtmPropItemToSelect = item;
                            break;
                        }
                        else {
                            WatermarkPropDef currentWatermarkPropDef = (currentSelectedImageComboBoxItem.Value as WatermarkPropDef);
                            WatermarkPropDef watermarkPropDef = (item.Value as WatermarkPropDef);
                            // Item and file definitions can share a description, so the class must
                            // also match (ignoring case) before the old choice is reselected.
                            if ((currentWatermarkPropDef != null) && (watermarkPropDef != null) && (string.Compare(watermarkPropDef.EntityClassId, currentWatermarkPropDef.EntityClassId, true) == 0)) {
                                wtmPropItemToSelect = item;
                                break;
                            }
                        }
                    }
                }
                // If the old entry has gone, the selection stays at index 0.
                if (wtmPropItemToSelect != null) {
                    m_propertyImageComboBoxEdit.SelectedItem = wtmPropItemToSelect;
                }
            }
        }
        #region UI Update

        /// <summary>
        /// Updates the state of the all buttons on this dialog.
        /// </summary>
        void UpdateAllButtonsEnabled()
        {
            // Moving down needs at least two entries, a single selection and a selection that is
            // not already the last entry.
            m_moveDownButton.Enabled = (m_watermarkTextDisplayListBox.Items.Count > 1) && (m_watermarkTextDisplayListBox.SelectedIndex != (m_watermarkTextDisplayListBox.Items.Count - 1)) && (m_watermarkTextDisplayListBox.SelectedItems.Count == 1);
            // With no selection, SelectedItems.Count is 0, so the button is disabled even though
            // the index is not 0.
            m_moveUpButton.Enabled = (m_watermarkTextDisplayListBox.SelectedIndex != 0) && (m_watermarkTextDisplayListBox.SelectedItems.Count == 1);
            // Deleting acts on exactly one selected entry.
            m_deleteButton.Enabled = (m_watermarkTextDisplayListBox.SelectedItems.Count == 1);
            if (m_propertyRadioButton.Checked) {
                object oItem = m_propertyImageComboBoxEdit.EditValue;
                // Divider entries do not hold a WatermarkPropDef, so selecting a divider disables
                // Add.
                WatermarkPropDef wmPropDef = oItem as WatermarkPropDef;

                if (wmPropDef == null) {
                    m_addButton.Enabled = false;
                }
                else {
                    // The list is capped at three entries, so Add becomes disabled once three are
                    // present.
                    m_addButton.Enabled = (m_watermarkTextDisplayListBox.Items.Count < 3);
                }
            }//prop radio button
            else {
                // Empty text and text over the length limit cannot be added.
                if ((m_freeTextTextBox.Text == string.Empty) || (m_freeTextTextBox.Text.Length > m_maxLength)) {
                    // For example, with m_maxLength 20, typing 21 characters disables Add until
                    // the text is shortened.
                    m_addButton.Enabled = false;
                }
                else {
                    m_addButton.Enabled = (m_watermarkTextDisplayListBox.Items.Count < 3);
                }
            }

            // OK needs at least one entry, which guarantees the text written back is not empty.
            m_okButton.Enabled = (m_watermarkTextDisplayListBox.Items.Count > 0);
        }
        #endregion
        /// <summary>
        /// Handles the CheckedChanged event of the OnRadioButtonCheckedChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share RadioGroupIndex 1 and this handler, so only the input that
            // matches the checked mode accepts input.
            if (m_propertyRadioButton.Checked) {
                m_propertyImageComboBoxEdit.Enabled = true;
                m_freeTextTextBox.Enabled = false;
            }
            else {
                m_propertyImageComboBoxEdit.Enabled = false;
                m_freeTextTextBox.Enabled = true;
            }
        }
        /// <summary>
        /// Handles the Click event of the m_okButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            // Properties and free texts go into separate parallel arrays; each free text keeps its
            // list index as its rank, so the constructor can interleave them again.
            List<long> selectedPropDefIds = new List<long>();
            List<string> selectedFreeTexts = new List<string>();
            List<string> selectedEntityClassIds = new List<string>();
            List<int> selectedFreeTextRank = new List<int>();

            // The designer sets DialogResult.OK on this button, so the form closes after this
            // handler has written the result.
            int itemCount = m_watermarkTextDisplayListBox.Items.Count;
            string waterMarkText = string.Empty;

            string dot = ".";
            string space = " ";
            string leftBrace = "[";
            string rightBrace = "]";

            // Builds the display text by joining entries with " . ", with property names in
            // brackets. For example, [Name] followed by the text "Released" gives "[Name] .
            // Released".
            for (int i = 0; i < itemCount; i++) {
                WatermarkPropDef wtmPropDef = m_watermarkTextDisplayListBox.Items[i] as WatermarkPropDef;
                if (wtmPropDef != null) {
                    selectedPropDefIds.Add(wtmPropDef.VaultPropDef.Id);
                    selectedEntityClassIds.Add(wtmPropDef.EntityClassId);
                    if (waterMarkText == string.Empty) {
                        waterMarkText = leftBrace + wtmPropDef.VaultPropDef.DisplayName + rightBrace;
                    }
                    else {
                        waterMarkText = waterMarkText + space + dot + space + leftBrace + wtmPropDef.VaultPropDef.DisplayName + rightBrace;
                    }
                }
                else {
                    // Empty strings contribute neither a rank nor text.
                    if (m_watermarkTextDisplayListBox.Items[i].ToString() != string.Empty) {
                        selectedFreeTexts.Add(m_watermarkTextDisplayListBox.Items[i].ToString());
                        selectedFreeTextRank.Add(i);
                        if (waterMarkText == string.Empty) {
                            waterMarkText = m_watermarkTextDisplayListBox.Items[i].ToString();
                        }
                        else {
                            waterMarkText = waterMarkText + space + dot + space + m_watermarkTextDisplayListBox.Items[i].ToString();
                        }
                    }
                }
            }
            // Replaces all four proxy arrays together, so they stay mutually consistent.
            m_wtParaExpObj.GetProxy().FreeTextArray = selectedFreeTexts.ToArray();
            m_wtParaExpObj.GetProxy().PropertyDefId = selectedPropDefIds.ToArray();
            m_wtParaExpObj.GetProxy().EntClassIdArray = selectedEntityClassIds.ToArray();
            m_wtParaExpObj.GetProxy().FreeTextRankArray = selectedFreeTextRank.ToArray();
            // The previous text is kept if nothing was added, though an empty list cannot reach
            // here because OK is then disabled.
            if (waterMarkText != string.Empty) {
                m_wtParaExpObj.Text = waterMarkText;
            }
        }
        /// <summary>
        /// Handles the Click event of the m_addButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_addButton_Click(object sender, EventArgs e)
        {
            // In property mode the chosen definition moves from the combo box into the list, so it
            // cannot be added twice.
            if (m_propertyRadioButton.Checked) {
                object item = m_propertyImageComboBoxEdit.EditValue;
                WatermarkPropDef wtPropDef = item as WatermarkPropDef;
                if (wtPropDef != null) {
                    m_watermarkTextDisplayListBox.Items.Add(wtPropDef);

                    m_propertyImageComboBoxEdit.Properties.Items.BeginUpdate();
                    // Any class other than "ITEM" is treated as a file definition.
                    if (wtPropDef.EntityClassId == "ITEM") {
                        m_availableItemWatermarkPropDefs.Remove(wtPropDef);
                    }
                    else {
                        m_availableFileWatermarkPropDefs.Remove(wtPropDef);
                    }
                    // Removes the selected entry directly instead of rebuilding, so a divider
                    // remains even when its group has just become empty, until the next full
                    // rebuild.
                    m_propertyImageComboBoxEdit.Properties.Items.RemoveAt(m_propertyImageComboBoxEdit.SelectedIndex);
                    m_propertyImageComboBoxEdit.Properties.Items.EndUpdate();
                    // Reselects the top entry; the resulting index change refreshes the buttons.
                    m_propertyImageComboBoxEdit.SelectedIndex = 0; 
                }
            }
            else {
                // Free text is added as typed. The text box is not cleared, and the same text can
                // be added more than once.
                string freeText = m_freeTextTextBox.Text;
                if (freeText != String.Empty) {
                    m_watermarkTextDisplayListBox.Items.Add(freeText);
                }
            }
            // Refreshes the buttons again so the three-entry cap and the OK state take effect
            // right away.
            UpdateAllButtonsEnabled();
        }
        /// <summary>
        /// Handles the Click event of the m_deleteButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_deleteButton_Click(object sender, EventArgs e)
        {
            // With -1, meaning nothing selected, nothing happens.
            int index = m_watermarkTextDisplayListBox.SelectedIndex;
            if (index != -1) {
                // Read before RemoveAt, while the selection still points at the entry being
                // deleted.
                WatermarkPropDef itemToReturn = m_watermarkTextDisplayListBox.SelectedItem as WatermarkPropDef;
                m_watermarkTextDisplayListBox.Items.RemoveAt(index);  //remove from left list
                // A deleted property is appended to the end of its available list, and the combo
                // box is rebuilt. A deleted free text is simply dropped.
                if (itemToReturn != null) {
                    if (itemToReturn.EntityClassId == "ITEM") {
                        m_availableItemWatermarkPropDefs.Add(itemToReturn);
                    }
                    else {
                        m_availableFileWatermarkPropDefs.Add(itemToReturn);
                    }
                    PopulateImageComboBox();
                }
                UpdateAllButtonsEnabled();
            }
        }
        /// <summary>
        /// Handles the Click event of the m_moveUpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_moveUpButton_Click(object sender, EventArgs e)
        {
            // Index 0 is excluded because the first entry cannot move up.
            int index = m_watermarkTextDisplayListBox.SelectedIndex;
            if (index != -1 && index != 0) {
                WatermarkPropDef item = m_watermarkTextDisplayListBox.SelectedItem as WatermarkPropDef;
                if (item != null) {
                    // Swapping is done by removing the entry and reinserting it one place earlier;
                    // a free text is reinserted as its string.
                    m_watermarkTextDisplayListBox.Items.RemoveAt(index);
                    m_watermarkTextDisplayListBox.Items.Insert((index - 1), item);
                }
                else {
                    string itemString = m_watermarkTextDisplayListBox.SelectedItem.ToString();
                    m_watermarkTextDisplayListBox.Items.RemoveAt(index);
                    m_watermarkTextDisplayListBox.Items.Insert((index - 1), itemString);
                }
                // Keeps the moved entry selected; the index change fires the list box handler,
                // which refreshes the move buttons.
                m_watermarkTextDisplayListBox.SelectedIndex = index - 1;
            }
        }
        /// <summary>
        /// Handles the Click event of the m_moveDownButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_moveDownButton_Click(object sender, EventArgs e)
        {
            // The last entry cannot move down, and -1 means nothing is selected.
            int index = m_watermarkTextDisplayListBox.SelectedIndex;
            if (index != -1 && index != m_watermarkTextDisplayListBox.Items.Count - 1) {
                WatermarkPropDef item = m_watermarkTextDisplayListBox.SelectedItem as WatermarkPropDef;
                if (item != null) {
                    m_watermarkTextDisplayListBox.Items.RemoveAt(index);
                    m_watermarkTextDisplayListBox.Items.Insert((index + 1), item);
                }
                else {
                    string itemString = m_watermarkTextDisplayListBox.SelectedItem.ToString();
                    m_watermarkTextDisplayListBox.Items.RemoveAt(index);
                    m_watermarkTextDisplayListBox.Items.Insert((index + 1), itemString);
                }
                // Keeps the moved entry selected so repeated clicks move the same entry.
                m_watermarkTextDisplayListBox.SelectedIndex = index + 1;
            }
        }
        /// <summary>
        /// Handles the DrawItem event of the OnWatermarkTextDisplayDrawItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.ListBoxDrawItemEventArgs"/> instance containing the event data.</param>
        private void OnWatermarkTextDisplayDrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            try {
                // Paints the row background first, then draws the icon and text on top.
                e.Appearance.DrawBackground(e.Cache, e.Bounds);
                Rectangle bounds = e.Bounds;
                WatermarkPropDef wtmPropDef = null;
                wtmPropDef = m_watermarkTextDisplayListBox.Items[e.Index] as WatermarkPropDef;
                if (wtmPropDef != null) {
                    Size imageSize = m_waterMarkImageList.ImageSize;
                    int imageIndex = 0;
                    // System properties use image 0 and other properties use image 1, following
                    // the order set in InitializeImageList.
                    if (!wtmPropDef.VaultPropDef.IsSystem) {
                        imageIndex = 1;
                    }

                    m_waterMarkImageList.Draw(e.Graphics, (bounds.Left + listBoxItemDefaultMargin), (bounds.Top + listBoxItemDefaultMargin), imageIndex);
                    using (Brush brush = new SolidBrush(SkinUtils.ThemeState.BrowserTextColor)) {
                        // Text starts after the image width plus the margin, so it does not
                        // overlap the icon.
                        e.Graphics.DrawString(wtmPropDef.ToString(), e.Appearance.Font, brush, (bounds.Left + imageSize.Width + listBoxItemDefaultMargin), (bounds.Top + listBoxItemDefaultMargin));
                    }
                    TryToDrawFocusRectangle(e);
                }
                else {
                    string itemString = m_watermarkTextDisplayListBox.Items[e.Index].ToString();
                    // An empty string entry gets only its background.
                    if (itemString != string.Empty) {
                        using (Brush brush = new SolidBrush(SkinUtils.ThemeState.BrowserTextColor)) {
                            e.Graphics.DrawString(itemString, e.Appearance.Font, brush, (bounds.Left + listBoxItemDefaultMargin), (bounds.Top + listBoxItemDefaultMargin));
                        }

                        TryToDrawFocusRectangle(e);
                    }
                }

                // Marks the row as painted so the list box does not draw it a second time.
                e.Handled = true;
            }
            catch {
                // If custom drawing throws for any reason, the row falls back to the control's
                // default painting.
                e.DefaultDraw();
            }
        }
        /// <summary>
        /// Tries to draw focus rectangle.
        /// </summary>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.ListBoxDrawItemEventArgs"/> instance containing the event data.</param>
        private void TryToDrawFocusRectangle(ListBoxDrawItemEventArgs e)
        {
            // The focus rectangle is drawn only when the row's state includes Focus.
            if (HasFlag(e.State, DrawItemState.Focus)) {
                DevExpress.Utils.Paint.XPaint.Graphics.DrawFocusRectangle(e.Cache.Graphics, e.Bounds, e.Appearance.ForeColor, e.Appearance.BackColor);
            }
        }
        /// <summary>
        /// Determines whether [has flag] [the specified flag value].
        /// </summary>
        /// <param name="flagValue">The flag value.</param>
        /// <param name="valueToCheck">The value to check.</param>
        /// <returns>
        ///     <c>true</c> if [has flag] [the specified flag value]; otherwise, <c>false</c>.
        /// </returns>
        private bool HasFlag(DrawItemState flagValue, DrawItemState valueToCheck)
        {
            // Returns true when any bit of valueToCheck is set in flagValue. Both are widened to
            // ulong so the bitwise AND works on the enum values.
            return ((Convert.ToUInt64(flagValue) & Convert.ToUInt64(valueToCheck)) != 0);
        }
        /// <summary>
        /// Handles the SelectedIndexChanged event of the OnWatermarkTextDisplaySelectedIndexChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnWatermarkTextDisplaySelectedIndexChanged(object sender, EventArgs e)
        {
            // The buttons are refreshed only when exactly one entry is selected.
            if (m_watermarkTextDisplayListBox.SelectedItems.Count == 1) {
                UpdateAllButtonsEnabled();
            }
        }
        /// <summary>
        /// Handles the TextChanged event of the m_freeTextTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_freeTextTextBox_TextChanged(object sender, EventArgs e)
        {
            // Any earlier error is cleared first, so it vanishes once the text is back within the
            // limit.
            m_freeTextErrorProvider.SetError(m_freeTextTextBox, null);
            bool hasError = false;

            //Check max length
            if (m_freeTextTextBox.Text.Length > m_maxLength) {
                
                // The error icon sits at the right of the text box with two pixels of padding. It
                // blinks every 250 ms, and only when the error changes.
                this.m_freeTextErrorProvider.SetIconAlignment(m_freeTextTextBox, ErrorIconAlignment.MiddleRight);
                this.m_freeTextErrorProvider.SetIconPadding(m_freeTextTextBox, 2);
                this.m_freeTextErrorProvider.BlinkRate = 250;
                this.m_freeTextErrorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

                // The message states the limit using the current m_maxLength value.
                string errorMsg = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTLIMIT + "\r\n" + Resource.IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTMAXLEN + " " + m_maxLength.ToString() + " "+ Resource.IDS_CUSTOMIZEWATERMARKDIALOG_ERROR_TEXTCHA;
                m_freeTextErrorProvider.SetError(m_freeTextTextBox, errorMsg);

                hasError = true;

            }
            
            // This mirrors the free-text rule in UpdateAllButtonsEnabled: non-empty, within the
            // limit, and fewer than three entries.
            if (!hasError && m_freeTextTextBox.Text.Length > 0) {
                m_addButton.Enabled = (m_watermarkTextDisplayListBox.Items.Count < 3);
            }
            else {
                m_addButton.Enabled = false;
            }
        }
        /// <summary>
        /// Handles the SelectedIndexChanged event of the m_propertyImageComboBoxEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_propertyImageComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new selection may be a divider or a property, which changes whether Add is
            // allowed.
            UpdateAllButtonsEnabled();
        }
        /// <summary>
        /// Handles the Click event of the m_helpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_helpButton_Click(object sender, EventArgs e)
        {
            // The help topic comes from the help keyword set on the form by the designer.
            ShowHelp();
        }
    }
}
