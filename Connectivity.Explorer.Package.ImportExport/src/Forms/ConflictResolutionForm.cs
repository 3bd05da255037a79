/*
 * Lets the user decide how one uploaded package item that clashes with an existing stored item is
 * handled: ignore it, or overwrite it (create it, when it does not yet exist), optionally with a
 * replacement unit of measure and category. On load, the item's conflict flags decide which choice
 * is preselected and which replacement group boxes are enabled. The Detail button shows a
 * side-by-side grid of the package values and the latest stored revision. Done builds an update
 * list, first snapshotting each touched item's unit, category and resolution into maps keyed by
 * item number, can spread the replacement to other unresolved items that share the old value, and
 * sends the list to ERP.UpdateItems. If that call throws, returns nothing or refuses this item,
 * the snapshots are restored and the dialog stays open; otherwise it closes with OK.
 */
namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Connectivity.Services.Item;
    using Connectivity.Explorer.Package.ImportExport.Util;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Connectivity.Common.Utils;
    using System.Drawing;

    using DevExpress.XtraGrid.Views.Base;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Package.ImportExport.Server;

    using Connectivity.Explorer.Package.ImportExport.Objects;

    /// <summary>
    /// This is the dialog that allows for conflict resolution to take place between the Item data in PartSupply and the incomming package data.
    /// </summary>
    public partial class ConflictResolutionForm : ExplorerDialog
    {
        #region Member Variables

        /// <summary>
        /// m_boolShowDetail
        /// </summary>
        private bool m_boolShowDetail = true;

        /// <summary>
        /// A Hashtable to store the resolution of item in uploaded Item List
        /// </summary>
        private Dictionary<string,ItemInfo> m_htbNumberToItemInfo = new Dictionary<string, ItemInfo>();

        /// <summary>
        /// A Hashtable to stroe the value of Type and UoM which may be overwrited by the
        /// resolution of other item
        /// </summary>
        private Dictionary<string, OldValuesToBeOverwrited> m_htbNumberToOldValues = new  Dictionary<string, OldValuesToBeOverwrited>();

        #endregion

        /// <summary>
        /// Used to create the class.
        /// </summary>
        public ConflictResolutionForm()
        {
            // Builds the designer controls. ItemInfo must be set before the form loads, because
            // the Load handler reads its number, unit, type and conflict record straight away.
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// A hold of the ItemInfo
        /// </summary>
        public ItemInfo ItemInfo
        {
            // The item whose conflict this dialog resolves. The detail grids, the Load handler and
            // Done all read it, and Done changes its resolution, unit and category directly on
            // this object.
            get { return m_itemInfo; }
            set { m_itemInfo = value; }
        }

        /// <summary>
        /// A hold of the ItemInfo list
        /// </summary>
        public List<ItemInfo> ItemInfoList
        {
            // The full uploaded list. SetAllUoM and SetAllTypes scan it to apply a replacement to
            // other items. After an update, each entry whose Number matches a returned item is
            // replaced by the returned object, so callers should read updated items from here.
            get { return m_itemInfoList; }
            set { m_itemInfoList = value; }
        }

        /// <summary>
        /// A holder for the resolution of Item and Revision
        /// </summary>
        public PkgItemsAndBOM UpdateInfo
        {
            // Holds the result of the last ERP.UpdateItems call made by Done. It is not touched
            // when the update list is empty or when the call throws.
            get { return m_updateInfo; }
            set { m_updateInfo = value; }
        }

        /// <summary>
        /// A hold of the BOMItemInfo
        /// </summary>
        public BOMItemInfo RootBOMItemInfo
        {
            get { return m_rootBOMItemInfo; }
            set { m_rootBOMItemInfo = value; }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// rearrange the arangement of the controls
        /// </summary>
        private void UpdateUI()
        {
            // Turns off the replacement prompt label and both replacement group boxes, which is
            // the same idle state the Ignore handler produces.
            m_conflictResolutionLabel.Enabled          = false;
            m_conflictResolutionTypeGroupBox.Enabled   = false;
            m_conflictResolutionUOMGroupBox.Enabled    = false;            
        }


        /// <summary>
        /// Show the details of the resolution or or hide for which there is no details of the
        /// resolution
        /// </summary>
        /// <param name="optionsOn">Boolean</param>
        private void ShowDetails(bool optionsOn)
        {
            // True shrinks the form by the detail label, the file grid and a 20-pixel margin;
            // false grows it by the same amount. The new minimum is worked out from the current
            // Height rather than the old minimum, and Height is then pinned to it. For example, a
            // Height of 400 with a 13-pixel label and a 150-pixel grid gives 400 - 13 - 150 - 20 =
            // 217.
            if (optionsOn)
            {
                m_conflictResolutionDetailButton.Text = Resource.ConflictFormDetailButton_ON;
                this.MinimumSize = new Size(this.MinimumSize.Width, this.Height - m_conflictResolutionFileItemInforLable.Height -this.m_conflictResolutionFileItemInforGridControl.Height-20);
                this.Height = this.MinimumSize.Height; 
            }
            else
            {
                // This reverses the shrink by adding the same three amounts back, so the form
                // returns to its earlier height only if the user did not resize it in between.
                m_conflictResolutionDetailButton.Text = Resource.ConflictFormDetailButton_OFF;
                this.MinimumSize = new Size(this.MinimumSize.Width, this.Height + m_conflictResolutionFileItemInforLable.Height + this.m_conflictResolutionFileItemInforGridControl.Height+ 20);
                this.Height = this.MinimumSize.Height; 
            }
        }

        /// <summary>
        /// Click event handler for the "Detail" button
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_conflictResolutionDetailButton_Click(object sender, System.EventArgs e)
        {
            // m_boolShowDetail starts true, so the first click flips it to false and ShowDetails
            // grows the form. Every click queries the stored revision again through InitializeData
            // before resizing.
            m_boolShowDetail = !m_boolShowDetail;
            this.InitializeData();
            this.InitializeGridView();            
            this.ShowDetails(m_boolShowDetail);
            
        }

        /// <summary>
        ///  Initialize the datasouce used to fill the data in the grids shown in the detail part 
        /// </summary>
        private void InitializeData()
        {
            // Builds two field/value lists of eight rows each in the same row order, one from the
            // package item and one from the latest stored revision, so row N in both grids shows
            // the same field.
            List<ItemProperty> itemPropertyFileInfo = new List<ItemProperty>();
            List<ItemProperty> itemPropertyPSInfo   = new List<ItemProperty>();

            if (m_itemInfo != null)
            {
                // The index chooses which field goes on each row. This order must match the loop
                // for the stored revision below, or the two grids stop lining up.
                for (int index = 0; index < 8; index++)
                {
                    ItemProperty property = new ItemProperty();
                    if (index == 0)
                    {
                        property.FieldName  = Resource.DataPSFriendName_0;
                        property.FieldValue = m_itemInfo.Number;
                    }
                    else if (index == 1)
                    {
                        property.FieldName  = Resource.DataPSFriendName_4;
                        property.FieldValue = m_itemInfo.Type;
                    }
                    else if (index == 2)
                    {
                        property.FieldName  = Resource.DataPSFriendName_3;
                        property.FieldValue = m_itemInfo.Title;
                    }
                    else if (index == 3)
                    {
                        property.FieldName  = Resource.DataPSFriendName_6;
                        property.FieldValue = m_itemInfo.Description;
                    }
                    else if (index == 4)
                    {
                        property.FieldName  = Resource.DataPSFriendName_5;
                        property.FieldValue = m_itemInfo.UoM;
                    }
                    else if (index == 5)
                    {
                        property.FieldName = Resource.DataPSFriendName_11;
                        property.FieldValue = m_itemInfo.State;
                    }
                    else if (index == 6)
                    {
                        property.FieldName = Resource.DataPSFriendName_1;
                        property.FieldValue = m_itemInfo.RevisionNumber;
                    }
                    else if (index == 7)
                    {
                        property.FieldName = Resource.DataPSFriendName_12;
                        property.FieldValue = m_itemInfo.LifecycleDefinition;
                    }
                    else
                    { 
                        return ;
                    }
                    itemPropertyFileInfo.Add(property);

                }
            }

            // Looked up by number each time the details are toggled. GetItemByItemNumber turns any
            // failure into null, and null leaves the stored-revision grid empty.
            m_itemRevision = GetItemByItemNumber(m_itemInfo.Number);

            if (m_itemRevision != null)
            {
                for (int index = 0; index < 8; index++)
                {
                    ItemProperty property = new ItemProperty();
                    if (index == 0)
                    {
                        property.FieldName  = Resource.DataPSFriendName_0;
                        property.FieldValue = m_itemRevision.ItemNumber;
                    }
                    else if (index == 1)
                    {
                        property.FieldName  = Resource.DataPSFriendName_4;
                        // The category is resolved from its id. An unknown id still adds the row
                        // but leaves its value blank.
                        var category = PSEnumNames.GetItemCategoryById(m_itemRevision.CategoryId);
                        if (category != null)
                        {
                            property.FieldValue = category.Name;
                        }
                    }
                    else if (index == 2)
                    {
                        property.FieldName  = Resource.DataPSFriendName_3;
                        property.FieldValue = m_itemRevision.Title;
                    }
                    else if (index == 3)
                    {
                        property.FieldName  = Resource.DataPSFriendName_6;
                        property.FieldValue = m_itemRevision.Detail;
                    }
                    else if (index == 4)
                    {
                        property.FieldName  = Resource.DataPSFriendName_5;
                        property.FieldValue = m_itemRevision.Unit;
                    }
                    else if (index == 5)
                    {
                        property.FieldName = Resource.DataPSFriendName_11;
                        // State and lifecycle definition both come from LifecycleInfo. When
                        // LifecycleInfo is missing or the id is unknown, the row is still added,
                        // with no value.
                        Connectivity.Request.Foundation.Currency.LifecycleState state = null;
                        if (m_itemRevision.LifecycleInfo != null)
                        {
                            state = PSEnumNames.GetLifecycleStateById(m_itemRevision.LifecycleInfo.StateId);
                        }
                        if (state != null)
                        {
                            property.FieldValue = state.DisplayName;
                        }
                    }
                    else if (index == 6)
                    {
                        property.FieldName = Resource.DataPSFriendName_1;
                        property.FieldValue = m_itemRevision.Revision;
                    }
                    else if (index == 7)
                    {
                        property.FieldName = Resource.DataPSFriendName_12;
                        Connectivity.Request.Foundation.Currency.LifecycleDefinition def = null;
                        if (m_itemRevision.LifecycleInfo != null)
                        {
                            def = PSEnumNames.GetLifecycleDefinitionById(m_itemRevision.LifecycleInfo.DefinitionId);
                        }
                        if (def != null)
                        {
                            property.FieldValue = def.DisplayName;
                        }
                    }
                    else
                    {
                        return;
                    }
                    itemPropertyPSInfo.Add(property);
                }
            }

            // Each call assigns a new list, which replaces the previous rows; RefreshDataSource
            // makes the grid redraw them.
            m_conflictResolutionFileItemInforGridControl.DataSource = itemPropertyFileInfo;
            m_conflictResolutionFileItemInforGridControl.RefreshDataSource();

            m_conflictResolutionPSItemInforGridControl.DataSource = itemPropertyPSInfo;
            m_conflictResolutionPSItemInforGridControl.RefreshDataSource();

           
        }
    
        /// <summary>
        /// get the latest revogresult of item by item number
        /// </summary>
        /// <param name="number">string</param>
        /// <returns>A ItemRevision object.</returns>
        private ItemRevision GetItemByItemNumber(string number)
        {
            try
            {
                // Any exception from the lookup is caught and returned as null, which
                // InitializeData treats as there being no stored item to show.
                return Items.GetLatestItemRevisionByItemNumber(number);
                
            }
            catch 
            { 
                return null; 
            }
        }
        
        /// <summary>
        /// Initialize the view of the grid control used to fill the data in the grids shown in
        /// the detail part
        /// </summary>
        private void InitializeGridView()
        {
            // Both grids are read-only views of the comparison rows.
            m_conflictResolutionFileItemInforGridView.OptionsBehavior.Editable = false;
            m_conflictResolutionPSItemInforGridView.OptionsBehavior.Editable = false;

            // When the bound columns FieldName and FieldValue both exist, they are put in
            // name-then-value order. The captions below are set by position 0 and 1, so this
            // ordering is what gives each column the correct header.
            if ((m_conflictResolutionFileItemInforGridView.Columns.Contains(m_conflictResolutionFileItemInforGridView.Columns["FieldName"]))
                && (m_conflictResolutionFileItemInforGridView.Columns.Contains(m_conflictResolutionFileItemInforGridView.Columns["FieldValue"])))
            {
                m_conflictResolutionFileItemInforGridView.Columns["FieldName"].VisibleIndex = 0;
                m_conflictResolutionFileItemInforGridView.Columns["FieldValue"].VisibleIndex = 1;
            }
            else
            {
                m_conflictResolutionFileItemInforGridView.Columns.AddField("FiledName");
                m_conflictResolutionFileItemInforGridView.Columns.AddField("FieldValue");
            }

            m_conflictResolutionFileItemInforGridView.Columns[0].Caption = Resource.ConflictForm_FileGridViewCol_FIELDNAME;
            m_conflictResolutionFileItemInforGridView.Columns[1].Caption = Resource.ConflictForm_FileandPSGridViewCol_VALUE;
            
            if (m_conflictResolutionPSItemInforGridView.Columns.Contains(m_conflictResolutionPSItemInforGridView.Columns["FieldName"])
                && (m_conflictResolutionPSItemInforGridView.Columns.Contains(m_conflictResolutionPSItemInforGridView.Columns["FieldValue"])))
            {
                m_conflictResolutionPSItemInforGridView.Columns["FieldName"].VisibleIndex  = 0;
                m_conflictResolutionPSItemInforGridView.Columns["FieldValue"].VisibleIndex = 1;
            }
            else
            {
                m_conflictResolutionPSItemInforGridView.Columns.AddField("FiledName");
                m_conflictResolutionPSItemInforGridView.Columns.AddField("FieldValue");
            }

            m_conflictResolutionPSItemInforGridView.Columns[0].Caption = Resource.ConflictForm_PSGridViewCol_NAME;
            m_conflictResolutionPSItemInforGridView.Columns[1].Caption = Resource.ConflictForm_FileandPSGridViewCol_VALUE;
        }

        /// <summary>
        /// set the default and available options of the conflict resolution of Item in the uploaded list.
        /// </summary>
        private void SetAvailableResolutionOption()
        {
            // Overwrite is enabled in both branches. With no real conflict (a null record, or all
            // eight validity flags true), the replacement label and both group boxes are also
            // switched off.
            if (IsConflictExisting(m_itemInfo.Conflict))
            {
                m_conflictResolutionOverwriteRadioBox.Enabled = true;         
            }
            else
            {
                m_conflictResolutionOverwriteRadioBox.Enabled = true;
                m_conflictResolutionLabel.Enabled             = false;
                m_conflictResolutionTypeGroupBox.Enabled      = false;
                m_conflictResolutionUOMGroupBox.Enabled       = false;
            }

            // An item that already exists defaults to Ignore. Otherwise the Overwrite button is
            // relabelled as a create action and preselected. The designer starts with Ignore
            // checked, so checking Overwrite here raises the Overwrite CheckedChanged handler.
            if (IsItemExisting(m_itemInfo.Conflict))
            {
                m_conflictResolutionIgnoreRadioBox.Checked    = true;
                m_conflictResolutionOverwriteRadioBox.Checked = false;
            }
            else
            {
                m_conflictResolutionOverwriteRadioBox.Text    = Resource.ConflictFormOverWritieText_ItemNoExisted_CREATE;
                m_conflictResolutionIgnoreRadioBox.Checked    = false;
                m_conflictResolutionOverwriteRadioBox.Checked = true;
            }

            // Runs last so that the group-box state matches whichever radio button ended up
            // checked.
            SetUoMAndTypeResolution();            
        }

        /// <summary>
        /// Set the available operations of the UoM and type resolutions according to
        /// the condition of UoM and Type of Item 
        /// </summary>
        private void SetUoMAndTypeResolution()
        {
            // A replacement group box is enabled only when Overwrite is both checked and enabled
            // and the matching flag says the package value is invalid. For example, IsUoMValid
            // false with IsItemTypeValid true leaves only the unit group usable. This method never
            // enables the prompt label; the Overwrite handler does that.
            if (m_conflictResolutionOverwriteRadioBox.Checked == true && m_conflictResolutionOverwriteRadioBox.Enabled == true)
            {
                    // A missing conflict record means there is nothing to replace, so all three
                    // controls are disabled.
                    if (m_itemInfo.Conflict == null)
                    {
                        m_conflictResolutionLabel.Enabled           = false;
                        m_conflictResolutionTypeGroupBox.Enabled    = false;
                        m_conflictResolutionUOMGroupBox.Enabled     = false;
                        return;
                    }

                    if (m_itemInfo.Conflict.IsUoMValid)
                    {
                        m_conflictResolutionUOMGroupBox.Enabled     = false;
                    }
                    else
                    {
                        m_conflictResolutionUOMGroupBox.Enabled     = true;
                    }

                    if (m_itemInfo.Conflict.IsItemTypeValid)
                    {
                        m_conflictResolutionTypeGroupBox.Enabled    = false;
                    }
                    else
                    {
                        m_conflictResolutionTypeGroupBox.Enabled    = true;
                    }                    
            }
            else
            {
                m_conflictResolutionLabel.Enabled           = false;
                m_conflictResolutionTypeGroupBox.Enabled    = false;
                m_conflictResolutionUOMGroupBox.Enabled     = false;
            }        
        }

        /// <summary>
        /// Check whether the Item has a conflict of its display information caused by
        ///its exsiting in PartSupply.   
        /// </summary>
        /// <param name="conflict">ItemConflict</param>
        /// <return>True:Yes  False:No </return>
        ///   
        private bool IsConflictExisting(ItemConflict conflict)
        {
            // Reports a conflict unless the record is null or every one of the eight validity
            // flags is true. A single false flag, such as IsRevisionGE, is enough to count as a
            // conflict.
            bool isExist = true;
            if (conflict == null)
            {
                isExist = false;
            }
            if (conflict != null)
            {
                if ((conflict.IsDescriptionValid)
                && (conflict.IsItemNumberValid)
                && (conflict.IsItemTypeValid)
                && (conflict.IsRevisionGE)
                && (conflict.IsRevisionValid)
                && (conflict.IsStateValid)
                && (conflict.IsUoMValid)
                && (conflict.IsTitleValid))
                {
                    isExist = false;                
                }             
            }
            
            return isExist;
        }

        /// <summary>
        /// Get the resolution of the each item in the uploaded list of Item
        /// </summary>
        private void GetResolutionInfo()
        { 
            // Every Done starts from empty state: the update list goes back to null and both maps
            // are cleared. Snapshots from an earlier failed attempt are therefore dropped and
            // taken again.
            ItemInfo tempItemInfo = null;
            m_toBeUpdatedItemInfoList = null;
            this.m_htbNumberToItemInfo.Clear();
            this.m_htbNumberToOldValues.Clear();            

            if (m_conflictResolutionIgnoreRadioBox.Checked)
            {
                // Ignore gives the dialog's item a new Resolution and queues that item alone. No
                // snapshot is taken, so SetToOldValues leaves this item unchanged if the update
                // fails.
                tempItemInfo       = m_itemInfo;
                tempItemInfo.Resolution = new ResolutionInfo();
                tempItemInfo.Resolution.ResolutionMethod = ResolutionMethod.Ignore;

                if (tempItemInfo != null)
                {
                    if (m_toBeUpdatedItemInfoList == null)
                    {
                        m_toBeUpdatedItemInfoList = new List<ItemInfo>();
                    }

                    m_toBeUpdatedItemInfoList.Add(tempItemInfo);
                }

            }
            else if (m_conflictResolutionOverwriteRadioBox.Checked)
            {
                // The snapshot has to be taken before the new Resolution is assigned. That way it
                // records the item's previous method (None when it had no Resolution) and its
                // current unit and category.
                OldValuesToBeOverwrited oldValues = GetOldValues(this.m_itemInfo);

                tempItemInfo       = m_itemInfo;
                tempItemInfo.Resolution = new ResolutionInfo();
                tempItemInfo.Resolution.ResolutionMethod = ResolutionMethod.Overwrite;
                // A null number stops here with the update list still null, so Done closes with OK
                // without sending anything.
                if (tempItemInfo.Number == null) return;
                // Registering this item in the number map stops SetAllUoM from picking it up as
                // another candidate, and lets SetAllTypes update its category in place.
                this.m_htbNumberToItemInfo.Add(tempItemInfo.Number, tempItemInfo);
                if (oldValues.m_itemNumber == null) return;
                // Both maps were just cleared, so this is the first snapshot for this number in
                // this pass.
                if (!this.m_htbNumberToOldValues.ContainsKey(oldValues.m_itemNumber))
                {
                    this.m_htbNumberToOldValues.Add(oldValues.m_itemNumber, oldValues);
                }

                if (tempItemInfo != null)
                {
                    if (m_toBeUpdatedItemInfoList == null)
                    {
                        m_toBeUpdatedItemInfoList = new List<ItemInfo>();
                    }

                    m_toBeUpdatedItemInfoList.Add(tempItemInfo);
                }

                // UoMChanged compares the text boxes, not the item. It is true only when the unit
                // group is enabled and the chosen unit name differs, ignoring case, from the
                // original shown in the read-only box.
                if (UoMChanged())
                {
                    tempItemInfo.Resolution.IsUoMChanged  = true;
                    // The combo holds unit names, so the unit is looked up by name. An unknown
                    // name ends the method at this point, with the item already queued as
                    // Overwrite and still carrying its old unit.
                    UnitOfMeasure newUnitIndex = PSEnumNames.GetUnitOfMeasureByName(m_conflictResolutionUOMReplaceComboBox.SelectedItem.ToString());

                    if (newUnitIndex == null) return;              
                    tempItemInfo.UoM       = newUnitIndex.UnitName;
                    tempItemInfo.UoMID     = newUnitIndex.Id;



                    // With the apply-to-all box ticked, other unresolved items whose unit matches
                    // the original text are switched to the same unit and queued as well.
                    if (m_conflictResolutionUOMCheckBox.Checked)
                    {
                        if (newUnitIndex == null) return;
                       
                        SetAllUoM(m_conflictResolutionUOMDesTextBox.Text,newUnitIndex);                       
                    }                                       
                }
                else
                {
                    if (tempItemInfo.Resolution.IsUoMChanged)
                    {
                        tempItemInfo.Resolution.IsUoMChanged = false;
                    }                    
                }

                // The category follows the same pattern. The combo shows display names, so the
                // lookup is by display name, while the item stores the category's system name and
                // id and keeps the display name in DisplayType.
                if (TypeChanged())
                {
                    tempItemInfo.Resolution.IsItemTypeChanged = true;
                    Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory newTypeIndex  = PSEnumNames.GetCategoryByDisplayName(m_conflictResolutionTypeReplaceComboBox.SelectedItem.ToString());

                    if (newTypeIndex == null) return;

                    tempItemInfo.DisplayType = newTypeIndex.Name;
                    tempItemInfo.Type      = newTypeIndex.SystemName;
                    tempItemInfo.TypeID    = newTypeIndex.ID;

                    // Propagation uses the original category text from the read-only box. It runs
                    // after the unit pass, so items that SetAllUoM already claimed have their
                    // category changed in place.
                    if (m_conflictResolutionTypeCheckBox.Checked)
                    {
                        if (newTypeIndex == null) return;                        
                        SetAllTypes(m_conflictResolutionTypeDesTextBox.Text, newTypeIndex);                        
                    }                                                        
                }
                else
                {
                    if (tempItemInfo.Resolution.IsItemTypeChanged)
                    {
                        tempItemInfo.Resolution.IsItemTypeChanged = false;
                    }
                }
            }
               
            
        }

        /// <summary>
        /// Get the Old Value of Item which may be overwrited by the resolution of
        /// other item in the uploaded list
        /// </summary>
        /// <param name="ii">ItemInfo</param>
        /// <returns>OldValuesToBeOverwrited</returns>
        private OldValuesToBeOverwrited GetOldValues(ItemInfo ii)
        {
            // Copies the fields Done may later restore: the number as the map key, the unit and
            // category names and ids, and the current resolution method. None is recorded when
            // Resolution is null.
            OldValuesToBeOverwrited oldValue = new OldValuesToBeOverwrited();

            oldValue.m_itemNumber         = ii.Number;

            if (ii.Resolution == null)
            {
                oldValue.m_resolutionMethod = ResolutionMethod.None;
            }
            else
            {
                oldValue.m_resolutionMethod = ii.Resolution.ResolutionMethod;
            }

            oldValue.m_typeName   = ii.Type;
            oldValue.m_unitName       = ii.UoM;
            oldValue.m_typeId     = ii.TypeID;
            oldValue.m_unitId     = ii.UoMID;

            return oldValue;
        }
        /// <summary>
        /// Check whether the UoM resolution of the Item is needed
        /// </summary>
        private bool UoMChanged()
        {
            // Both texts are upper-cased before comparing, so 'ea' and 'EA' count as unchanged. A
            // disabled group always gives false, whatever is selected. The Load handler selects
            // the first sorted unit, so an enabled group reports a change unless that first name
            // matches the original.
            if (m_conflictResolutionUOMDesTextBox.Text.ToUpper() != m_conflictResolutionUOMReplaceComboBox.Text.ToUpper()
                && this.m_conflictResolutionUOMGroupBox.Enabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check whether the type resolution of the Item is needed
        /// </summary>
        private bool TypeChanged()
        {
            // The same test for the category. The read-only box holds the item's Type as loaded,
            // the combo holds the chosen category name, the comparison ignores case, and a
            // disabled group gives false.
            if (m_conflictResolutionTypeDesTextBox.Text.ToUpper() != m_conflictResolutionTypeReplaceComboBox.Text.ToUpper()
                && m_conflictResolutionTypeGroupBox.Enabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set the UoM resolution of all other item which has the same unit to the UoM resolution of
        /// the item with a conflict.
        /// </summary>
        /// <param name="originalUnitName">string</param>
        /// <param name="newUnit">UnitOfMeasure</param>
        private void SetAllUoM(string originalUnitName, UnitOfMeasure newUnit)
        {
            // Walks the whole uploaded list and gives the new unit only to items that have a
            // number, are not yet in the number map, and have no resolution or None. Items already
            // set to Ignore or Overwrite keep their unit. Each item taken is snapshotted first,
            // marked Overwrite with IsUoMChanged, registered in both maps and queued for update.
            foreach (ItemInfo ii in this.m_itemInfoList)
            {
                if (ii.Number != null)
                {
                    if (ii.UoM != null && originalUnitName != null)
                    {
                        // The unit match ignores case. For example, with the dialog's item
                        // changing 'pcs' to 'EA', an unresolved item B with 'PCS' and an item C
                        // with 'pcs' already set to Ignore: B switches to EA, C keeps its unit,
                        // and the dialog's item is skipped because it is already in the map. An
                        // empty original matches items whose unit is the empty string.
                        if (ii.UoM.ToUpper() == originalUnitName.ToUpper() && !this.m_htbNumberToItemInfo.ContainsKey(ii.Number))
                        {
                            ItemInfo tempItemInfo = ii;

                            if ((ii.Resolution == null
                                || (ii.Resolution != null && ii.Resolution.ResolutionMethod == ResolutionMethod.None)))
                            {
                                OldValuesToBeOverwrited oldValue = GetOldValues(ii);

                                tempItemInfo.Resolution = new ResolutionInfo();
                                tempItemInfo.Resolution.ResolutionMethod = ResolutionMethod.Overwrite;
                                tempItemInfo.Resolution.IsUoMChanged = true;

                                tempItemInfo.UoM = newUnit.UnitName;
                                tempItemInfo.UoMID = newUnit.Id;

                                if (!this.m_htbNumberToItemInfo.ContainsKey(tempItemInfo.Number))
                                {
                                    this.m_htbNumberToItemInfo.Add(tempItemInfo.Number, tempItemInfo);
                                }

                                if (!this.m_htbNumberToOldValues.ContainsKey(oldValue.m_itemNumber))
                                {
                                    this.m_htbNumberToOldValues.Add(oldValue.m_itemNumber, oldValue);
                                }

                                if (m_toBeUpdatedItemInfoList == null)
                                {
                                    m_toBeUpdatedItemInfoList = new List<ItemInfo>();
                                }

                                m_toBeUpdatedItemInfoList.Add(tempItemInfo);
                            }
                        }
                    }
                    else if (originalUnitName == null || originalUnitName == "")
                    {
                        // Reached when the item's unit or the original text is null. With a null
                        // or empty original, it claims unresolved items whose unit is null or
                        // empty, so a blank unit is filled in on each of them.
                        if (ii.UoM == "" || ii.UoM == null)
                        {
                            if (!this.m_htbNumberToItemInfo.ContainsKey(ii.Number))
                            {
                                if ((ii.Resolution == null
                                || (ii.Resolution != null && ii.Resolution.ResolutionMethod == ResolutionMethod.None)))
                                {
                                    ItemInfo tempItemInfo = ii;
                                    OldValuesToBeOverwrited oldValue = GetOldValues(ii);

                                    tempItemInfo.Resolution = new ResolutionInfo();
                                    tempItemInfo.Resolution.ResolutionMethod = ResolutionMethod.Overwrite;
                                    tempItemInfo.Resolution.IsUoMChanged = true;

                                    tempItemInfo.UoM = newUnit.UnitName;
                                    tempItemInfo.UoMID = newUnit.Id;

                                    if (!this.m_htbNumberToItemInfo.ContainsKey(tempItemInfo.Number))
                                    {
                                        this.m_htbNumberToItemInfo.Add(tempItemInfo.Number, tempItemInfo);
                                    }

                                    if (!this.m_htbNumberToOldValues.ContainsKey(oldValue.m_itemNumber))
                                    {
                                        this.m_htbNumberToOldValues.Add(oldValue.m_itemNumber, oldValue);
                                    }

                                    if (m_toBeUpdatedItemInfoList == null)
                                    {
                                        m_toBeUpdatedItemInfoList = new List<ItemInfo>();
                                    }

                                    m_toBeUpdatedItemInfoList.Add(tempItemInfo);
                                } 
                            }
                        }
                    }
                }
            }
        }
  
        /// <summary>
        /// Set the type resolution of all other item which has the same unit to the 
        /// type resolution of the item with a conflict.
        /// </summary>
        /// <param name="originalTypeName">string</param>
        /// <param name="newType">EntityCategory</param>
        private void SetAllTypes(string originalTypeName, Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory newType)
        {
            // Works like SetAllUoM but for the category, with one difference. Items already in the
            // number map, such as the dialog's own item or items claimed by the unit pass, are not
            // skipped; they get the new category in place with no new snapshot and their flags
            // left as they are. Only unresolved items are snapshotted, marked Overwrite with
            // IsItemTypeChanged, registered and queued.
            foreach (ItemInfo ii in this.m_itemInfoList)
            {
                if (ii.Number != null)
                {
                    if (ii.Type != null && originalTypeName != null)
                    {
                        // string.Compare is called with ignoreCase true, so 'Part' matches 'PART'.
                        if (string.Compare(ii.Type, originalTypeName, true) == 0)
                        {                             
                            ItemInfo tempItemInfo = null;
                            if (this.m_htbNumberToItemInfo.ContainsKey(ii.Number))
                            {
                                tempItemInfo      = this.m_htbNumberToItemInfo[ii.Number];
                                tempItemInfo.Type = newType.SystemName;
                                tempItemInfo.TypeID = newType.ID;
                            }
                            else if (ii.Resolution == null
                                || (ii.Resolution != null && ii.Resolution.ResolutionMethod == ResolutionMethod.None))
                            {
                                
                                tempItemInfo = ii;
                                OldValuesToBeOverwrited oldValue = GetOldValues(ii);

                                tempItemInfo.Resolution = new ResolutionInfo();
                                tempItemInfo.Resolution.ResolutionMethod  = ResolutionMethod.Overwrite;
                                tempItemInfo.Resolution.IsItemTypeChanged = true;

                                tempItemInfo.UoM      = ii.UoM;
                                tempItemInfo.UoMID    = ii.UoMID;

                                if (!this.m_htbNumberToItemInfo.ContainsKey(tempItemInfo.Number))
                                {
                                    this.m_htbNumberToItemInfo.Add(tempItemInfo.Number, tempItemInfo);
                                }

                                if (!this.m_htbNumberToOldValues.ContainsKey(oldValue.m_itemNumber))
                                {
                                    this.m_htbNumberToOldValues.Add(oldValue.m_itemNumber, oldValue);
                                }

                                // The category is written after GetOldValues ran, so the snapshot
                                // keeps the previous system name and id.
                                tempItemInfo.Type = newType.SystemName;
                                tempItemInfo.TypeID = newType.ID;

                                if (m_toBeUpdatedItemInfoList == null)
                                {
                                    m_toBeUpdatedItemInfoList = new List<ItemInfo>();
                                }

                                m_toBeUpdatedItemInfoList.Add(tempItemInfo);
                                
                            }
                        }
                    }
                    else if (originalTypeName == null || originalTypeName == "")
                    {
                        // Reached when the item's category or the original text is null. A null or
                        // empty original claims items whose category is null or empty.
                        if (ii.Type == "" || ii.Type == null)
                        {
                            ItemInfo tempItemInfo = null;
                            if (this.m_htbNumberToItemInfo.ContainsKey(ii.Number))
                            {
                                tempItemInfo      = this.m_htbNumberToItemInfo[ii.Number];
                                tempItemInfo.Type = newType.SystemName;
                                tempItemInfo.TypeID = newType.ID;
                            }
                            else if (ii.Resolution == null
                                || (ii.Resolution != null && ii.Resolution.ResolutionMethod == ResolutionMethod.None))
                            {

                                tempItemInfo = ii;
                                OldValuesToBeOverwrited oldValue = GetOldValues(ii);

                                tempItemInfo.Resolution = new ResolutionInfo();
                                tempItemInfo.Resolution.ResolutionMethod = ResolutionMethod.Overwrite;
                                tempItemInfo.Resolution.IsItemTypeChanged = true;

                                tempItemInfo.UoM = ii.UoM;
                                tempItemInfo.UoMID = ii.UoMID;
                                if (!this.m_htbNumberToItemInfo.ContainsKey(tempItemInfo.Number))
                                {
                                    this.m_htbNumberToItemInfo.Add(tempItemInfo.Number, tempItemInfo);
                                }

                                if (!this.m_htbNumberToOldValues.ContainsKey(oldValue.m_itemNumber))
                                {
                                    this.m_htbNumberToOldValues.Add(oldValue.m_itemNumber, oldValue);
                                }

                                tempItemInfo.Type = newType.SystemName;
                                tempItemInfo.TypeID = newType.ID;

                                if (m_toBeUpdatedItemInfoList == null)
                                {
                                    m_toBeUpdatedItemInfoList = new List<ItemInfo>();
                                }

                                m_toBeUpdatedItemInfoList.Add(tempItemInfo);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Click event handler for the "Done" button
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_conflictResolutionDoneButton_Click(object sender, System.EventArgs e)
        {
            // The wait cursor covers both building the list and the update. A failure while
            // building the list is shown but does not stop the flow, which then continues with
            // whatever was queued before the failure.
            using (new ControlCursorChanger(Cursors.WaitCursor, this))
            {
                try
                {
                    GetResolutionInfo();                   
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex);
                }

                // When there is nothing to send, for example under Overwrite with an item that has
                // no number, the dialog closes with OK straight away.
                if (m_toBeUpdatedItemInfoList == null || m_toBeUpdatedItemInfoList.Count == 0)
                {
                    DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }
                else
                {
                    try
                    {
                        // Sends the dialog's item together with any items the apply-to-all options
                        // claimed.
                        m_updateInfo = ERP.UpdateItems(m_toBeUpdatedItemInfoList);                    
                    }
                    catch (Exception ex)
                    {
                        // On an exception, each item in the list is put back from the snapshots
                        // taken in this pass. The read-only boxes are then refilled from the
                        // restored item so that a retry compares against the original values, and
                        // the dialog stays open.
                        if (m_itemInfoList != null)
                        {
                            foreach (ItemInfo ii in m_itemInfoList)
                            {
                                SetToOldValues(ii);
                            }
                        }
                        Library.ShowError(ex);
                        this.m_conflictResolutionUOMDesTextBox.Text = m_itemInfo.UoM;
                        this.m_conflictResolutionTypeDesTextBox.Text = m_itemInfo.Type;
                        return;
                    }

                    // An empty response counts as failure and is rolled back the same way, but
                    // only when ItemInfoList is set. With no list, the method falls through and
                    // closes with OK.
                    if (m_updateInfo == null || m_updateInfo.ItemInfos == null)
                    {
                        if (m_itemInfoList != null)
                        {
                            foreach (ItemInfo ii in m_itemInfoList)
                            {
                                SetToOldValues(ii);
                            }
                            Library.ShowError(Resource.Exception_UpdateTempItemFailed, Resource.ConflictFormMessage_UPDATEFAILED);
                            this.m_conflictResolutionUOMDesTextBox.Text = m_itemInfo.UoM;
                            this.m_conflictResolutionTypeDesTextBox.Text = m_itemInfo.Type;
                            return;
                        }
                    }
                    else
                    {
                        bool isCancle = false;
                        // Each returned item replaces the list entry with the same number. An item
                        // that came back with no resolution or None counts as refused and is first
                        // restored from its snapshot. If it is the dialog's own item, the dialog
                        // reports failure and stays open; other refused items are only rolled
                        // back. For example, if items A (this dialog's) and B come back as
                        // Overwrite and None, B is restored and the dialog closes.
                        for (int index0 = 0; index0 < m_updateInfo.ItemInfos.Count; index0++)
                        {
                            ItemInfo tempII = m_updateInfo.ItemInfos[index0];
                            if (tempII.Resolution == null
                                || (tempII.Resolution != null && tempII.Resolution.ResolutionMethod == ResolutionMethod.None))
                            { 
                                SetToOldValues(tempII);
                                for (int index1 = 0; index1 < m_itemInfoList.Count; index1++)
                                {
                                    ItemInfo itemInfo = m_itemInfoList[index1];
                                    // The number comparison uses string ==, so the match is exact
                                    // and case-sensitive.
                                    if (itemInfo.Number == tempII.Number)
                                    {
                                        m_itemInfoList[index1] = tempII;
                                        break;
                                    }
                                }

                                if (tempII.Number == m_itemInfo.Number)
                                {
                                    isCancle = true;
                                }
                            }
                            else
                            {
                                for (int index1 = 0; index1 < m_itemInfoList.Count; index1++)
                                {
                                    ItemInfo itemInfo = m_itemInfoList[index1];
                                    if (itemInfo.Number == tempII.Number)
                                    {
                                        m_itemInfoList[index1] = tempII;
                                        break;
                                    }
                                } 
                            }
                        }

                        // Reached only when the dialog's own item was refused. By this point the
                        // list entries have already been replaced by the returned objects.
                        if (isCancle) 
                        {
                            Library.ShowError(Resource.Exception_UpdateTempItemFailed, Resource.ConflictFormMessage_UPDATEFAILED);
                            this.m_conflictResolutionUOMDesTextBox.Text  = m_itemInfo.UoM;
                            this.m_conflictResolutionTypeDesTextBox.Text = m_itemInfo.Type;
                            return;
                        }
                    }

                    // Reached when every returned item was accepted, or when only other items were
                    // refused.
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Set the value of UoM and Type of Item to their original value to
        /// correct the resolution made after the resolution proccess failed
        /// </summary>
        /// <param name="ii">ItemInfo</param>
        private void SetToOldValues(ItemInfo ii)
        { 
            // Only items snapshotted in the last Done pass are restored. An item without a
            // Resolution has both category and unit restored.
            if (ii.Number == null) return;
            // The lookup is by item number, so an item returned by the update is restored from the
            // snapshot whenever its number matches, whether or not it is the same object that was
            // snapshotted.
            if (this.m_htbNumberToOldValues.ContainsKey(ii.Number))
            {
                OldValuesToBeOverwrited oldValue = this.m_htbNumberToOldValues[ii.Number];
                // Category and unit are restored only where the matching changed flag is set.
                // The resolution method is restored whenever a Resolution exists.
                if (ii.Resolution == null || ii.Resolution.IsItemTypeChanged)
                {
                    ii.Type = oldValue.m_typeName;
                    ii.TypeID = oldValue.m_typeId;
                }
                if (ii.Resolution == null || ii.Resolution.IsUoMChanged)
                {
                    ii.UoM = oldValue.m_unitName;
                    ii.UoMID = oldValue.m_unitId;
                }
                if (ii.Resolution != null)
                {
                    ii.Resolution.ResolutionMethod = oldValue.m_resolutionMethod;
                }
            }
          
        }
        /// <summary>
        /// Checked Changed event handler for the "m_conflictResolutionIgnoreRadioBox" button
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_conflictResolutionIgnoreRadioBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Fires both when the button is checked and when it is unchecked; only the checked
            // case acts. Disabling both groups makes UoMChanged and TypeChanged in Done report no
            // change.
            if (m_conflictResolutionIgnoreRadioBox.Checked)
            {
                m_conflictResolutionLabel.Enabled = false;
                m_conflictResolutionTypeGroupBox.Enabled  = false;
                m_conflictResolutionUOMGroupBox.Enabled   = false;
            }
        }
        
        /// <summary>
        /// Checked Changed event handler for the "m_conflictResolutionOverwriteRadioBox" button
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_conflictResolutionOverwriteRadioBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // When either validity flag is false, all three controls are switched on first.
            // SetUoMAndTypeResolution then disables the group whose value is valid, so the label
            // ends up on while only the groups that are needed stay usable.
            if (m_conflictResolutionOverwriteRadioBox.Checked)
            {
                if (m_itemInfo.Conflict != null)
                {
                    if (!m_itemInfo.Conflict.IsUoMValid
                    || !m_itemInfo.Conflict.IsItemTypeValid)
                    {
                        m_conflictResolutionLabel.Enabled          = true;
                        m_conflictResolutionTypeGroupBox.Enabled   = true;
                        m_conflictResolutionUOMGroupBox.Enabled    = true;  
                    }
                }
                SetUoMAndTypeResolution();
            }   
        }

        
        /// <summary>
        /// Check whether the Item is existed in partsupply
        /// </summary>
        /// <param name="conflict">ItemConflict</param>
        /// <returns>True : Yes  False : No</returns>
        private bool IsItemExisting(ItemConflict conflict)
        {
            // A null conflict counts as a new item, which makes Overwrite the preselected create
            // action.
            bool isExist = false;

            if (conflict != null && conflict.ItemExists)
            {
                isExist = true;
            }
            return isExist;
        }
        /// <summary>
        /// Load event handler for the form
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void ConflictResolutionForm_Load(object sender, System.EventArgs e)
        {
            // Resolution defaults are chosen before the read-only boxes are filled with the
            // package unit and category. Done later compares these boxes with the combo
            // selections.
            SetAvailableResolutionOption();
            
            this.Text = Resource.ConflictResolution_Title + " - " + m_itemInfo.Number;
            this.m_conflictResolutionUOMDesTextBox.Text = m_itemInfo.UoM;
            this.m_conflictResolutionTypeDesTextBox.Text = m_itemInfo.Type;
           
            // The combos are Sorted, so index 0 is the alphabetically first name, not the first
            // entry in PSEnumNames. If the source is empty, setting SelectedIndex to 0 throws
            // ArgumentOutOfRangeException.
            foreach (UnitOfMeasure unit in PSEnumNames.UoM)
            {
                 m_conflictResolutionUOMReplaceComboBox.Items.Add(unit.UnitName);
            }
            m_conflictResolutionUOMReplaceComboBox.SelectedIndex = 0;

            foreach (Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory type in PSEnumNames.ItemCategories)
            {
                 // The category combo lists Name values; GetResolutionInfo maps the chosen text
                 // back through GetCategoryByDisplayName.
                 m_conflictResolutionTypeReplaceComboBox.Items.Add(type.Name);
            }
            m_conflictResolutionTypeReplaceComboBox.SelectedIndex = 0;
        }

        #endregion

        /// <summary>
        /// Click event handler for the Help button.
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_conflictResolutionHelpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// a object which store the old value of type and uom and resolution method 
        /// in order to set the type and uom and resolution method to their original value 
        /// when the resolution proocess failed
        /// </summary>
        public class OldValuesToBeOverwrited
        {
            //the number of Item
            public string m_itemNumber;
            // the UoM of item 
            public string m_unitName;
            //the Type of Item
            public string m_typeName;
            //the id of UoM
            public long   m_unitId;
            //the id of Type
            public long m_typeId;
            //the old resolution method 
            public ResolutionMethod m_resolutionMethod;
        } 
    }



}
