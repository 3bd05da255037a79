/*
 * Captures the visible state of the application's WinForms and DevExpress forms as a tree of
 * SnapshotBucket objects: each form gets a bucket, and its controls are walked recursively so that
 * each control becomes either a named value or a child bucket. For each child control,
 * SerializeContainerControl first lets an IXmlSnapshotProvider add its own data. Unless automatic
 * UI capture is suppressed for the container, it then tries SerializeSimpleControl and, failing
 * that, SerializeComplexControl. Only when neither handles the control are its children walked in
 * a nested bucket. Names are made safe with GetValidSnapshotName, and every text value goes
 * through AddStandardAttributes, which tags text that parses as a date.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using System.Xml.Serialization;
using System.Security.Cryptography;

using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Internal;
using Autodesk.DataManagement.Client.Framework.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Autodesk.Connectivity.WebServices;
using System.Text.RegularExpressions;
using System.Linq;

namespace BulkUpload
{
    public static class SnapshotFormSerializer
    {
        #region Public
        /// <summary>
        /// Take snapshot of all current open form, and add infomation to snapshotBucket
        /// </summary>
        public static void TakeOpenFormsSnapshot(ref SnapshotBucket bucket)
        {
            FormCollection forms = Application.OpenForms;
            if (forms != null)
            {
                foreach (Form form in forms)
                {
                    // The wizard's own form is left out here; TakeMainFormSnapshot captures it
                    // separately. Null entries in the open-forms collection are skipped without a
                    // placeholder.
                    if (form != null && !form.Equals(WizardController.Instance.WizardForm))
                    {
                        // form
                        SnapshotBucket formBucket = new SnapshotBucket(form.Name, "1.0");
                        // The form bucket is attached to the caller's bucket before it is filled,
                        // so the values and nested buckets added below end up inside the returned
                        // tree.
                        bucket.AddBucket(formBucket);

                        formBucket.AddValue("Type", form.GetType().ToString());
                        formBucket.AddValue("Title", form.Text);

                        // A form that implements IXmlSnapshotProvider writes its custom data
                        // first, so that data comes before the automatically walked controls in
                        // the form bucket.
                        IXmlSnapshotProvider provider = form as IXmlSnapshotProvider;
                        if (provider != null)
                        {
                            provider.TakeSnapshot(formBucket);
                        }

                        // Whether the form type carries the SnapshotSupressAutoUI attribute
                        // decides if its direct children are reduced to provider data and nested
                        // containers.
                        SerializeContainerControl(form, formBucket, IsSupressAutoUIControl(form));
                    }
                }
            }
        }

        /// <summary>
        /// Take snapshot of main form, and put information to snapshotBucket
        /// </summary>
        /// <param name="bucket"></param>
        public static void TakeMainFormSnapshot(ref SnapshotBucket bucket)
        {
            // main form
            Form mainForm = WizardController.Instance.WizardForm;
            // Without a wizard form, the caller's bucket is left untouched and no error is raised.
            if (mainForm == null)
            {
                return;
            }

            // Unlike TakeOpenFormsSnapshot, no child bucket is created here: the main form's Type,
            // Title and controls go straight into the bucket the caller passed in.
            bucket.AddValue("Type", mainForm.GetType().ToString());
            bucket.AddValue("Title", mainForm.Text);

            IXmlSnapshotProvider provider = mainForm as IXmlSnapshotProvider;
            if (provider != null)
            {
                provider.TakeSnapshot(bucket);
            }

            SerializeContainerControl(mainForm, bucket, IsSupressAutoUIControl(mainForm));
        }
        #endregion

        #region Private
        /// <summary>
        /// Lookup uses inherit set to true, so a form or control whose base class carries
        /// SnapshotSupressAutoUI is also treated as suppressed.
        /// </summary>
        private static bool IsSupressAutoUIControl(Control control)
        {
            if(control.GetType().GetCustomAttributes(typeof(SnapshotSupressAutoUI), true).Length > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the equivalent bucek name to put in snapshot
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private static string GetProperBucketName(Control control)
        {
            // Names fall back in order: AccessibleName, then the trimmed Name, then the bare type
            // name. For example, a panel with no accessible name and a Name of " filesPanel "
            // yields "filesPanel".
            string name = control.AccessibleName;
            if (StringUtils.IsNullOrEmpty(name))
            {
                name = control.Name.Trim();
            }
            if (StringUtils.IsNullOrEmpty(name))
            {
                name = control.GetType().Name;
            }

            // A SnapshotClassID attribute on the control type overrides every name found above,
            // after being cleaned by SnapshotSerializer.GetValidSnapshotName.
            object[] attributes = control.GetType().GetCustomAttributes(typeof(SnapshotClassID), true); ;
            if(attributes.Length > 0)
            {
                name = SnapshotSerializer.GetValidSnapshotName((attributes[0] as SnapshotClassID).ID);
            }

            return name;
        }

        /// <summary>
        /// Serialize the informaiton of a control collection into SnapshotBucket
        /// </summary>
        /// <param name="containerCtrl"></param>
        /// <param name="bucket"></param>
        private static void SerializeContainerControl(Control containerCtrl, SnapshotBucket bucket, bool isSupressAutoUI)
        {
            if (containerCtrl == null)
            {
                return;
            }
            // Children are visited in the order of the Controls collection, which sets the order
            // of values and buckets in the snapshot.
            Control.ControlCollection controlCollection = containerCtrl.Controls;
            if (controlCollection == null)
            {
                return;
            }
            // containerBucket keeps the bucket for this container, because the loop variable
            // bucket is redirected into a provider's bucket further down.
            SnapshotBucket containerBucket = bucket;
            foreach (Control control in controlCollection)
            {
                // Resetting here undoes the redirect at the end of the provider branch; without
                // it, each sibling after a provider control would be nested inside that provider's
                // bucket.
                bucket = containerBucket;
                if (control == null)
                {
                    // Add null node to snapshot as a placeholder
                    bucket.AddValue("Control", null);
                }
                else
                {
                    // Only record the visible controls.
                    if (!control.Visible)
                    {
                        // An invisible control is skipped together with all of its children, so
                        // hidden subtrees leave no trace at all, not even a placeholder.
                        continue;
                    }

                    IXmlSnapshotProvider controlProvider = control as IXmlSnapshotProvider;
                    if (controlProvider != null)
                    {
                        string bucketName = GetProperBucketName(control);
                        // A provider control always gets its own bucket, versioned by its
                        // SnapshotVersion and named by GetProperBucketName, before its generic
                        // Type, enabled and selectable flags are added.
                        SnapshotBucket controlBucket = bucket.AddBucket(bucketName, controlProvider.SnapshotVersion);
                        controlBucket.AddValue("Type", control.GetType().ToString());
                        if (control is UserControl)
                        {
                            controlBucket.AddValue("Title", control.Text);
                        }
                        controlBucket.AddValue("IsEnabled", control.Enabled.ToString());
                        controlBucket.AddValue("CanSelect", control.CanSelect.ToString());

                        controlProvider.TakeSnapshot(controlBucket);
                        // From here on, the simple, complex or nested output for this control goes
                        // into the provider's bucket instead of the container's.
                        bucket = controlBucket;
                    }

                    // When the container is suppressed, short-circuiting means
                    // SerializeSimpleControl and SerializeComplexControl are never called.
                    // Otherwise a control that either method handles is finished, and only
                    // unhandled controls reach the child walk below.
                    if (isSupressAutoUI || (!SerializeSimpleControl(control, bucket) && !SerializeComplexControl(control, bucket)))
                    {
                        // Bar dock areas and picture boxes are never walked into, even when they
                        // hold child controls.
                        if (control.Controls != null && control.Controls.Count > 0 &&
                            !(control is BarDockControl) && !(control is PictureBox))
                        {
                            // Under suppression, a TreeList, ListView, GridControl or TreeView
                            // keeps only its provider data, if any, and its child controls are not
                            // walked.
                            if (isSupressAutoUI && (
                                (control is TreeList) ||
                                (control is ListView ||
                                (control is GridControl) ||
                                (control is TreeView)))                            )
                            {

                            }
                            else
                            {
                                Control innerControl = control;
                  
                                SnapshotBucket controlBucket = null;
                                // A non-provider container gets a generic bucket; a provider
                                // container reuses the provider bucket, which bucket already
                                // points to at this point.
                                if(controlProvider == null)
                                {
                                    controlBucket = new SnapshotBucket(GetProperBucketName(control), "1.0");
                                    bucket.AddBucket(controlBucket);
                                    controlBucket.AddValue("Type", innerControl.GetType().ToString());
                                    if (innerControl is UserControl)
                                    {
                                        controlBucket.AddValue("Title", innerControl.Text);
                                    }

                                    controlBucket.AddValue("IsEnabled", innerControl.Enabled.ToString());
                                    // Panels, group boxes and splitters are recorded without a
                                    // CanSelect value; other generic containers get one.
                                    if (!(control is Panel || control is GroupBox || control is Splitter))
                                    {
                                        controlBucket.AddValue("CanSelect", innerControl.CanSelect.ToString());
                                    }
                                }
                                else
                                {
                                    controlBucket = bucket;
                                }

                                // Recursion uses the child's own suppression attribute, so
                                // suppression applies only to the direct children of a marked
                                // control, not to the whole subtree.
                                SerializeContainerControl(innerControl, controlBucket, IsSupressAutoUIControl(innerControl));
                            }
                         }
                    }
                }
            }
        }

        /// <summary>
        /// Serialize simple controls, include Label, Button, TextBox, etc, which donot has Items property.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="bucket"></param>
        /// <returns>false if not a simple control, true otherwise</returns>
        private static bool SerializeSimpleControl(Control control, SnapshotBucket bucket)
        {
            // The value name comes from the trimmed Name, or from the cleaned type name when Name
            // is empty. Unlike GetProperBucketName, AccessibleName and SnapshotClassID are not
            // used here.
            string id = control.Name.Trim();
            if (StringUtils.IsNullOrEmpty(id))
            {
                id = GetValidSnapshotName(control.GetType().Name);
            }
            string text = control.Text;

            Hashtable attributes = new Hashtable();
            // Passing the control adds a Type attribute, and a DataType attribute when the text
            // parses as a date. Because Hashtable.Add throws on a duplicate key, no later branch
            // may add Type or DataType again.
            AddStandardAttributes(control, text, ref attributes);
            attributes.Add("IsEnabled", control.Enabled.ToString());

            // Labels are matched before CanSelect is added, so label values carry no CanSelect
            // attribute.
            if (control is Label)
            {
                bucket.AddValue(id, text, attributes);
                return true;
            }

            attributes.Add("CanSelect", control.CanSelect.ToString());
            if (control is Button || control is SimpleButton)
            {
                bucket.AddValue(id, text, attributes);
                return true;
            }

            // IsChecked for CheckBox
            CheckBox checkBox = control as CheckBox;
            if (checkBox != null)
            {
                attributes.Add("IsChecked", checkBox.Checked.ToString());
                bucket.AddValue(id, text, attributes);
                return true;
            }

            // IsChecked for RadioButton
            RadioButton radioButton = control as RadioButton;
            if (radioButton != null)
            {
                attributes.Add("IsChecked", radioButton.Checked.ToString());
                bucket.AddValue(id, text, attributes);
                return true;
            }

            // TextBox
            TextBoxBase textBoxBase = control as TextBoxBase;
            if (textBoxBase != null)
            {
                attributes.Add("ReadOnly", textBoxBase.ReadOnly.ToString());
                attributes.Add("IsModified", textBoxBase.Modified.ToString());
                attributes.Add("SelectedText", (textBoxBase.SelectedText != null) ? textBoxBase.SelectedText : string.Empty);

                bucket.AddValue(id, text, attributes);
                return true;
            }

            // CheckEdit
            CheckEdit checkEdit = control as CheckEdit;
            if (checkEdit != null)
            {
                attributes.Add("IsChecked", checkEdit.Checked.ToString());
                attributes.Add("EditValue", checkEdit.EditValue != null ? checkEdit.EditValue.ToString() : string.Empty);

                bucket.AddValue(id, text, attributes);
                return true;
            }

            // TextEdit
            TextEdit textEdit = control as TextEdit;
            // ButtonEdit derives from TextEdit in DevExpress, and so does ComboBoxEdit through
            // ButtonEdit. Excluding it lets those editors fall through to SerializeComplexControl,
            // where a ComboBoxEdit is recorded with its items.
            if (textEdit != null && !(control is ButtonEdit))
            {
                attributes.Add("EditValue", textEdit.EditValue != null ? textEdit.EditValue.ToString() : string.Empty);
                // ToolTip is read through the BaseControl cast, and a null tooltip is stored as an
                // empty string.
                attributes.Add("ToolTip", ((BaseControl)textEdit).ToolTip != null ? ((BaseControl)textEdit).ToolTip : string.Empty);

                bucket.AddValue(id, text, attributes);
                return true;
            }

            // TextBoxMaskBox
            TextBoxMaskBox textBoxMaskBox = control as TextBoxMaskBox;
            if (textBoxMaskBox != null)
            {

                attributes.Add("EditText", textBoxMaskBox.EditText != null ? textBoxMaskBox.EditText : string.Empty);
                attributes.Add("MaskBoxSelectedText", textBoxMaskBox.MaskBoxSelectedText != null ? textBoxMaskBox.MaskBoxSelectedText : string.Empty);
                // Modified is read through the TextBoxBase cast; this is the only branch that
                // names the attribute Modified instead of IsModified.
                attributes.Add("Modified", ((TextBoxBase)textBoxMaskBox).Modified.ToString());

                bucket.AddValue(id, text, attributes);
                return true;
            }

            // TrackBar
            TrackBar trackBar = control as TrackBar;
            if (trackBar != null)
            {
                attributes.Add("Maximum", trackBar.Maximum.ToString());
                attributes.Add("Minimum", trackBar.Minimum.ToString());
                attributes.Add("Value", trackBar.Value.ToString());

                bucket.AddValue(id, text, attributes);
                return true;
            }

            // A false result sends the control on to SerializeComplexControl in
            // SerializeContainerControl.
            return false;
        }

        /// <summary>
        /// Serialize complex controls, which can embed items. E.g. TreeView, ListBox, ComboBox
        /// </summary>
        /// <param name="control"></param>
        /// <param name="bucket"></param>
        private static bool SerializeComplexControl(Control control, SnapshotBucket bucket)
        {
            // The bucket is built before the type is known and is attached only when a case below
            // matches. For an unmatched control it is discarded, and the method returns false.
            SnapshotBucket complexControl = new SnapshotBucket(GetProperBucketName(control), "1.0");
            complexControl.AddValue("Type", control.GetType().ToString());
            complexControl.AddValue("IsEnabled", control.Enabled.ToString());
            complexControl.AddValue("CanSelect", control.CanSelect.ToString());

            // ListControl, especially ListBox & ComboBox
            ListControl listControl = control as ListControl;
            // Cases are tried in this order and the first match wins, so a control type that fits
            // more than one case is serialized only by the earlier one.
            if (listControl != null)
            {
                SerializeListControl(listControl, complexControl);
                bucket.AddBucket(complexControl);
                return true;
            }

            // ListBoxControl
            BaseListBoxControl basListBoxControl = control as BaseListBoxControl;
            if (basListBoxControl != null)
            {
                SerializeListBoxControl(basListBoxControl, complexControl);
                bucket.AddBucket(complexControl);
                return true;
            }

            // ComboBoxEdit
            ComboBoxEdit comboBoxEdit = control as ComboBoxEdit;
            if (comboBoxEdit != null)
            {
                SerializeComboBoxEdit(comboBoxEdit, complexControl);
                bucket.AddBucket(complexControl);
                return true;
            }

            // TreeView
            TreeView treeView = control as TreeView;
            if (treeView != null)
            {
                SerializeTreeView(treeView, complexControl);
                bucket.AddBucket(complexControl);
                return true;
            }

            // ListView
            ListView listView = control as ListView;
            if (listView != null)
            {
                SerializeListView(listView, complexControl);
                bucket.AddBucket(complexControl);
                return true;
            }

            // GridControl
            GridControl gridControl = control as GridControl;
            if (gridControl != null)
            {
                SerializerGridControl(gridControl, complexControl);
                bucket.AddBucket(complexControl);
                return true;
            }

            // TreeList
            TreeList treeList = control as TreeList;
            if (treeList != null)
            {
                SerializeTreeList(treeList, complexControl);
                bucket.AddBucket(complexControl);
                return true;
            }

            // WebBrowser
            WebBrowser webBrowser = control as WebBrowser;
            if (webBrowser != null)
            {
                SerializeWebBrowser(webBrowser, complexControl);
                bucket.AddBucket(complexControl);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Serialize the views of a ListControl
        /// </summary>
        /// <param name="listControl"></param>
        /// <param name="bucket"></param>
        public static void SerializeListControl(ListControl listControl, SnapshotBucket bucket)
        {
            // Only ListBox and ComboBox supply items; for any other ListControl, items stays null
            // and a single Items value of "none" is written.
            IEnumerable items = null;
            ArrayList selectedItems = new ArrayList();

            // ListBox - embed
            ListBox listBox = listControl as ListBox;
            if (listBox != null)
            {
                items = listBox.Items;
                if (listBox.SelectedItems != null)
                {
                    // The selection is copied into an ArrayList, so matching below works on a
                    // fixed list for ListBox and ComboBox alike.
                    selectedItems = new ArrayList(listBox.SelectedItems);
                }
            }

            // ComboBox - NOT embed
            else
            {
                ComboBox comboBox = listControl as ComboBox;
                if (comboBox != null)
                {
                    items = comboBox.Items;
                    if (comboBox.SelectedItem != null)
                    {
                        selectedItems.Add(comboBox.SelectedItem);
                    }
                }
            }

            // no enumerator to items, return "none"
            if (items == null)
            {
                bucket.AddValue("Items", "none");
                return;
            }

            // itemIndex starts at -1 and is raised before use, so it becomes the zero-based Index
            // of each item and stays -1 only when the collection is empty.
            IEnumerator item_iter = items.GetEnumerator();
            int itemIndex = -1;
            while (item_iter.MoveNext())
            {
                itemIndex++;

                Hashtable attributes = new Hashtable();
                attributes.Add("Index", itemIndex.ToString());

                object item = item_iter.Current;
                if (item == null)
                {
                    // A null item still takes its index, so Index values stay contiguous; it gets
                    // no IsSelected or DataType attribute.
                    bucket.AddValue("Item", null, attributes);
                    continue;
                }

                // if it is selected
                bool isSelected = false;
                // Selection is matched with Equals, not by position. With the items "A", "B", "A"
                // and "A" selected, both index 0 and index 2 are marked IsSelected True.
                foreach (object selectedItem in selectedItems)
                {
                    if (selectedItem != null && item.Equals(selectedItem))
                    {
                        isSelected = true;
                        break;
                    }
                }
                attributes.Add("IsSelected", isSelected.ToString());

                string text = listControl.GetItemText(item);
                AddStandardAttributes(null, text, ref attributes);
                bucket.AddValue("Item", text, attributes);
            }

            // An empty but non-null collection also yields the "none" marker, which then follows
            // any values already in the bucket.
            if (itemIndex < 0)
            {
                bucket.AddValue("Items", "none");
            }
        }

        /// <summary>
        /// Serialize the informaiton of ComboBoxEdit into SnapshotBucket
        /// </summary>
        /// <param name="comboBoxEdit"></param>
        /// <param name="bucket"></param>
        private static void SerializeComboBoxEdit(ComboBoxEdit comboBoxEdit, SnapshotBucket bucket)
        {
            DevExpress.XtraEditors.Repository.RepositoryItemComboBox repComboBox = comboBoxEdit.Properties;
            // A missing repository item, missing items or an empty item list all produce the same
            // "none" marker.
            if (repComboBox == null || repComboBox.Items == null || repComboBox.Items.Count == 0)
            {
                bucket.AddValue("Items", "none");
                return;
            }

            int selectedIndex = comboBoxEdit.SelectedIndex;

            DevExpress.XtraEditors.Controls.ComboBoxItemCollection comboItemCol = repComboBox.Items;

            foreach (var item in comboItemCol)
            {
                // Each item's index comes from IndexOf and is compared with SelectedIndex, so a
                // SelectedIndex of -1 marks no item as selected.
                int itemIndex = comboItemCol.IndexOf(item);

                Hashtable attributes = new Hashtable();
                attributes.Add("Index", itemIndex.ToString());
                attributes.Add("IsSelected", (itemIndex == selectedIndex) ? "True" : "False");

                string text = comboItemCol.GetItemDescription(item);
                AddStandardAttributes(null, text, ref attributes);
                bucket.AddValue("Item", text, attributes);
            }
        }

        /// <summary>
        /// Serialize the informaiton of ListView into SnapshotBucket
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="bucket"></param>
        private static void SerializeListView(ListView listView, SnapshotBucket bucket)
        {

            ListView.ListViewItemCollection items = listView.Items;
            if (items == null || items.Count <= 0)
            {
                bucket.AddValue("Items", "none");
                return;
            }

            // Column headers are recorded only in Details view, and the IDColumn attribute on
            // sub-items is added only then as well.
            bool isDetailView = (listView.View == View.Details);
            if (isDetailView)
            {
                ListView.ColumnHeaderCollection columns = listView.Columns;
                foreach (ColumnHeader column in columns)
                {
                    if (column != null)
                    {
                        Hashtable attributes = new Hashtable();
                        // IDColumn here is the header's DisplayIndex, the position shown on
                        // screen, which can differ from the column's position in the Columns
                        // collection.
                        attributes.Add("IDColumn", column.DisplayIndex.ToString());
                        attributes.Add("TextAlign", column.TextAlign.ToString());
                        bucket.AddValue("Column", column.Text, attributes);
                    }
                }
            }

            foreach (ListViewItem item in items)
            {
                if (item == null)
                {
                    bucket.AddValue("Item", null);
                    continue;
                }

                Hashtable attributes = new Hashtable();
                attributes.Add("IsSelected", item.Selected.ToString());
                attributes.Add("IsChecked", item.Checked.ToString());

                AddStandardAttributes(null, item.Text, ref attributes);
                bucket.AddValue("Item", item.Text, attributes);

                // SubItems
                ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
                if (subItems != null)
                {
                    int indexSubItem = -1;
                    // In WinForms the first sub-item of a ListViewItem is the item's own text, so
                    // each item's text appears once as Item and again as SubItem with index 0.
                    foreach (ListViewItem.ListViewSubItem subItem in subItems)
                    {
                        indexSubItem++;
                        Hashtable subItemAttributes = new Hashtable();
                        if (isDetailView)
                        {
                            subItemAttributes.Add("IDColumn", indexSubItem.ToString());
                        }

                        string subItemText = (subItem != null) ? subItem.Text : null;
                        AddStandardAttributes(null, subItemText, ref subItemAttributes);
                        bucket.AddValue("SubItem", subItemText, subItemAttributes);
                    }
                }
            }
        }

        /// <summary>
        /// Serialize the informaiton of GridControl into SnapshotBucket
        /// </summary>
        /// <param name="gridControl"></param>
        /// <param name="bucket"></param>
        private static void SerializerGridControl(GridControl gridControl, SnapshotBucket bucket)
        {
            // Only a GridView default view is handled; any other view kind produces a single null
            // GridView value and no rows.
            GridView gridView = gridControl.DefaultView as GridView;

            if (gridView == null)
            {
                bucket.AddValue("GridView", null);
                return;
            }

            // DataRowCount counts data rows only, so the cell loop below visits data row handles
            // from 0 to DataRowCount minus 1.
            int rowCount = gridView.DataRowCount;

            bucket.AddValue("RowCount", rowCount.ToString());
            bucket.AddValue("ColumnCount", gridView.VisibleColumns.Count.ToString());
            bucket.AddValue("SelectedRowsCount", gridView.SelectedRowsCount.ToString());
            // EditingValue is recorded as null when no cell editor holds a value.
            bucket.AddValue("EditingValue", gridView.EditingValue != null ? gridView.EditingValue.ToString() : null);

            GridColumnCollection gridColumns = gridView.VisibleColumns;
            foreach (GridColumn column in gridColumns)
            {
                Hashtable attributes = new Hashtable();
                attributes.Add("IDColumn", column.VisibleIndex.ToString());
                attributes.Add("SortOrder", column.SortOrder.ToString());
                attributes.Add("ImageAlignment", column.ImageAlignment.ToString());

                string caption = column.Caption;
                bucket.AddValue("Column", caption, attributes);
            }

            // Cells are written row by row, visible column by visible column. For example, 2 rows
            // and 3 visible columns produce 6 Cell values after the 3 Column values.
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                foreach (GridColumn column in gridColumns)
                {
                    int indexColumn = column.VisibleIndex;
                    if (indexColumn == -1)
                    {
                        continue;
                    }

                    // The display text is used when available; the raw value is read only when the
                    // display text is null or empty.
                    string cellText = gridView.GetRowCellDisplayText(rowIndex, column);
                    if (string.IsNullOrEmpty(cellText))
                    {
                        try
                        {
                            object cellValue = gridView.GetRowCellValue(rowIndex, column);
                            // Byte-array cells are written as the Base64 of their SHA-1 hash, so
                            // binary data yields a short fixed-length value instead of the raw
                            // bytes.
                            if (cellValue.GetType() == System.Type.GetType("System.Byte[]"))
                            {
                                SHA1CryptoServiceProvider cryptoTransFormSHA1 =
                                new SHA1CryptoServiceProvider();
                                cellText = Convert.ToBase64String(cryptoTransFormSHA1.ComputeHash((Byte[])cellValue));
                            }
                            else
                            {
                                cellText = cellValue.ToString();
                                // The group row value for the same handle is appended to the cell
                                // value's text.
                                cellText += (gridView.GetGroupRowValue(rowIndex, column)).ToString();
                            }
                        }
                        catch (Exception)
                        {
                            // A null cell value throws on GetType or ToString and ends up here, so
                            // empty cells with no display text are written as "NULL".
                            cellText = "NULL";
                        }
                    }

                    Hashtable attributes = new Hashtable();
                    attributes.Add("IDRow", rowIndex.ToString());
                    attributes.Add("IDColumn", indexColumn.ToString());
                    DateTime time;
                    // DataType is added directly here, without AddStandardAttributes. Text that
                    // parses as a date is typed DateTime; otherwise the column's type name is
                    // used, or "UnKnown" when there is none.
                    if (DateTime.TryParse(cellText, out time))
                    {
                        attributes.Add("DataType", "DateTime");
                    }
                    else
                    {
                        string columnTypeName = (column.ColumnType != null) ? column.ColumnType.Name : null;
                        attributes.Add("DataType", (!StringUtils.IsNullOrEmpty(columnTypeName)) ? columnTypeName : "UnKnown");
                    }
                    bucket.AddValue("Cell", cellText, attributes);
                }
            }
        }

        /// <summary>
        /// Serialize the informaiton of BaseListBoxControl into SnapshotBucket
        /// </summary>
        /// <param name="baseListBoxControl"></param>
        /// <param name="bucket"></param>
        private static void SerializeListBoxControl(BaseListBoxControl baseListBoxControl, SnapshotBucket bucket)
        {
            int itemCount = baseListBoxControl.ItemCount;
            if (itemCount <= 0)
            {
                bucket.AddValue("Items", "none");
                return;
            }

            int selectedIndex = baseListBoxControl.SelectedIndex;

            for (int index = 0; index < itemCount; index++)
            {
                Hashtable attributes = new Hashtable();
                attributes.Add("Index", index.ToString());
                attributes.Add("IsSelected", (index == selectedIndex) ? "True" : "False");

                BaseCheckedListBoxControl checkedListBox = baseListBoxControl as BaseCheckedListBoxControl;
                if (checkedListBox != null)
                {
                    // IsChecked is added only for checked list box controls; plain list boxes
                    // record selection only.
                    attributes.Add("IsChecked", checkedListBox.GetItemChecked(index).ToString());
                }
                string text = string.Empty;

                // When DisplayMember is set, the bound member's text is used. Otherwise a BarItem
                // entry is shown by its Caption, and any other item by GetItemText.
                if (!StringUtils.IsNullOrEmpty(baseListBoxControl.DisplayMember))
                {
                    text = baseListBoxControl.GetItemText(index);
                }

                // for new BarItem type
                else
                {
                    BarItem barItem = baseListBoxControl.GetItem(index) as BarItem;
                    if (barItem != null)
                    {
                        text = barItem.Caption;
                    }
                    else
                    {
                        text = baseListBoxControl.GetItemText(index);
                    }
                }

                AddStandardAttributes(null, text, ref attributes);
                bucket.AddValue("Item", text, attributes);
            }
        }

        /// <summary>
        /// Serialize the snapshot of a TreeView control
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="bucket"></param>
        private static void SerializeTreeView(TreeView treeView, SnapshotBucket bucket)
        {
            if (treeView == null)
            {
                return;
            }

            TreeNodeCollection nodes = treeView.Nodes;

            // add all children, regardless expanded or not
            if (nodes != null && nodes.Count > 0)
            {
                foreach (object node in nodes)
                {
                    // Each root node is passed to AddNodeToSnapshot, which walks the subtree and
                    // writes all nodes flat into this bucket, each marked with its Level.
                    AddNodeToSnapshot((TreeNode)node, bucket);
                }
            }
            else
            {
                // no node inside
                bucket.AddValue("Nodes", "none");
            }
        }

        /// <summary>
        /// Serialize the snapshot of a TreeList control
        /// </summary>
        /// <param name="treeList"></param>
        /// <param name="bucket"></param>
        private static void SerializeTreeList(TreeList treeList, SnapshotBucket bucket)
        {
            if (treeList == null)
            {
                return;
            }

            DevExpress.XtraTreeList.Columns.TreeListColumnCollection columns = treeList.Columns;
            TreeListNodes nodes = treeList.Nodes;

            // Column headers are written only when the list has nodes; an empty TreeList records
            // just the "none" marker with no columns.
            if (nodes != null && nodes.Count > 0)
            {
                foreach (TreeListColumn column in columns)
                {
                    if (column != null && column.VisibleIndex != -1)
                    {
                        Hashtable attributes = new Hashtable();
                        attributes.Add("IDColumn", column.VisibleIndex.ToString());
                        attributes.Add("SortOrder", column.SortOrder.ToString());
                        attributes.Add("ImageAlignment", column.ImageAlignment.ToString());
                        bucket.AddValue("Column", column.Caption, attributes);
                    }
                }
                foreach (object node in nodes)
                {
                    // Each top-level node is passed with the full column collection, so each node
                    // writes one value per visible column.
                    AddNodeToSnapshot((TreeListNode)node, columns, bucket);
                }
            }
            else
            {
                // no node
                bucket.AddValue("Nodes", "none");
            }
        }

        /// <summary>
        /// Serialize the snapshot of a WebBrowser control
        /// </summary>
        /// <param name="webBrowser"></param>
        /// <param name="bucket"></param>
        private static void SerializeWebBrowser(WebBrowser webBrowser, SnapshotBucket bucket)
        {
            SerializeHtmlText(webBrowser.DocumentText, bucket);
        }

        /// <summary>
        /// Parse the html text to get text in it
        /// </summary>
        /// <param name="htmlText"></param>
        /// <param name="bucket"></param>
        private static void SerializeHtmlText(string htmlText, SnapshotBucket bucket)
        {
            if (StringUtils.IsNullOrEmpty(htmlText))
            {
                return;
            }

            // The pattern takes text that follows a '>' and ends before a '<', optionally followed
            // by slashes. For example, "<b>Hello</b>" yields "Hello". Each run of four digits
            // followed by five groups of an underscore and one or two digits is then replaced with
            // a fixed word.
            Regex regex = new Regex(@"(?<=>\b)[^<]+(?=</*\b)");
            MatchCollection matches = regex.Matches(htmlText);
            foreach (Match match in matches)
            {
                // Groups[0] is the whole match, the text between the tags.
                string text = match.Groups[0].Value;
                // erase datetime related string, e.g 2009_8_20_14_30_50_479
                text = Regex.Replace(text, @"\d{4}(_\d{1,2}){5}", "ReplacementForDatetimeRelatedString");
                Hashtable attributes = new Hashtable();
                // Taking types into account
                AddStandardAttributes(null, text, ref attributes);
                bucket.AddValue("HtmlElement", text, attributes);
            }
        }

        /// <summary>
        /// Add a simple node to snapshot
        /// </summary>
        /// <param name="node"></param>
        /// <param name="bucket"></param>
        private static void AddNodeToSnapshot(TreeNode node, SnapshotBucket bucket)
        {
            if (node != null)
            {
                //Only put the shown node into buckets
                if (node.Parent != null && !node.Parent.IsExpanded)
                {
                    // Root nodes have no parent and are always written. A node whose parent is
                    // collapsed is dropped together with its whole subtree, so only nodes shown on
                    // screen reach the snapshot.
                    return;
                }

                Hashtable attributes = new Hashtable();
                attributes.Add("Level", node.Level.ToString());
                // IsExpanded is True only for an expanded node that has children; an expanded leaf
                // is recorded as not expanded.
                attributes.Add("IsExpanded", (node.IsExpanded && (node.Nodes != null && node.Nodes.Count > 0)).ToString());
                attributes.Add("IsSelected", node.IsSelected.ToString());
                // IsChecked is added only when the owning TreeView shows check boxes.
                if (node.TreeView != null && node.TreeView.CheckBoxes)
                {
                    attributes.Add("IsChecked", node.Checked.ToString());
                }

                AddStandardAttributes(null, node.Text, ref attributes);
                bucket.AddValue("Node", node.Text, attributes);

                //Put the node in children nodes
                if (node.Nodes != null)
                {
                    // Children are written directly after their parent in depth-first order, so
                    // the flat sequence of Node values and their Level attributes describe the
                    // tree.
                    foreach (object childNode in node.Nodes)
                    {
                        AddNodeToSnapshot((TreeNode)childNode, bucket);
                    }
                }
            }
            else
            {
                // A null node becomes a null Node placeholder.
                bucket.AddValue("Node", null);
            }
        }

        /// <summary>
        /// Add a simple node to snapshot
        /// </summary>
        /// <param name="node"></param>
        /// <param name="bucket"></param>
        private static void AddNodeToSnapshot(TreeListNode node, TreeListColumnCollection columnCol, SnapshotBucket bucket)
        {
            if (node != null)
            {
                // Unlike the TreeView version, collapsed state is not checked here, so every node
                // of the TreeList is written, visible on screen or not.
                int indexColumn = 0;

                foreach (TreeListColumn column in columnCol)
                {
                    int visibleIndex = column.VisibleIndex;
                    if (visibleIndex == -1)
                    {
                        continue;
                    }

                    Hashtable attributes = new Hashtable();

                    // The node-wide attributes are repeated on each per-column value, so one node
                    // with 3 visible columns gives 3 Node values that differ only in text and
                    // IDColumn.
                    attributes.Add("IsExpanded", (node.Expanded && (node.Nodes != null && node.Nodes.Count > 0)).ToString());
                    attributes.Add("IsSelected", node.Selected.ToString());
                    attributes.Add("Level", node.Level.ToString());
                    attributes.Add("HasChildren", node.HasChildren.ToString());
                    attributes.Add("IDColumn", visibleIndex.ToString());

                    string text = node.GetDisplayText(column);

                    AddStandardAttributes(null, text, ref attributes);
                    bucket.AddValue("Node", text, attributes);

                    indexColumn++;
                }

                //Put the node in children nodes
                if (node.Nodes != null)
                {
                    foreach (object childNode in node.Nodes)
                    {
                        // Children follow their parent depth-first, in the same flat bucket, with
                        // their Level attributes.
                        AddNodeToSnapshot((TreeListNode)childNode, columnCol, bucket);
                    }
                }

            }
            else
            {
                bucket.AddValue("Node", null);
            }
        }

        /// <summary>
        /// Check if the name is valid. If not, remove the invalid chars, and return a valid name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>null if fail to convert </returns>
        private static string GetValidSnapshotName(string name)
        {
            // Null or empty input returns null instead of an empty name.
            if (StringUtils.IsNullOrEmpty(name))
            {
                return null;
            }

            // Replace '+' with '_', because '+' is the internal separator for bucket names
            string validName = name.Replace('+', '_');

            // The buffer is as long as the input, because each character is either kept, turned
            // into '_' or dropped, so the result can never be longer.
            char[] str = new char[validName.Length];
            int lastIndex = 0;
            foreach (char c in validName)
            {
                // Whitespace becomes '_', while letters, digits, '.' and '_' are kept and
                // everything else is dropped. For example, "my list+box-2" becomes "my_list_box2".
                if (Char.IsWhiteSpace(c))
                {
                    str[lastIndex++] = '_';
                }
                else if (Char.IsLetterOrDigit(c) || c.Equals('.') || c.Equals('_'))
                {
                    str[lastIndex] = c;
                    lastIndex++;
                }
            }

            // Only the filled part of the buffer is used; an input made only of dropped characters
            // returns an empty string, not null.
            return new string(str, 0, lastIndex);
        }

        /// <summary>
        /// Add type and text to attributes
        /// </summary>
        /// <param name="attributes"></param>
        private static void AddStandardAttributes(object obj, string text, ref Hashtable attributes)
        {
            // Type is added only when an object is passed; the item, node and HTML callers pass
            // null and receive just the date check.
            if (obj != null)
            {
                attributes.Add("Type", obj.GetType().ToString());
            }

            // check DateTime
            DateTime time;
            // DateTime.TryParse returns false for null text, so null values get no DataType
            // attribute.
            if (DateTime.TryParse(text, out time))
            {
                attributes.Add("DataType", "DateTime");
            }
        }
        #endregion
    }
}
