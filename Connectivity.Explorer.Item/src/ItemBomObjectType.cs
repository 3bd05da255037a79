/*
 * Supplies the columns, cell values, header icons, tooltips and edit rules for an item
 * bill-of-materials grid or tree, where each row is an ItemUIObject. The constructor builds two
 * MultiPropertyProvider chains, a full one and a parts-only one. Both combine the definitions of
 * the BOM, item property and item instance object types, and both send value requests back into
 * this class. GetExplorerObjectProperties sorts the requested definitions into groups and fetches
 * each group from its own source. It fills one Hashtable per row, keyed by system name, and
 * prefers uncommitted edits held by the ItemDataMgr over stored values. Static maps between system
 * names and ids are filled as definitions pass through and are read back by GetIDForKey and
 * GetKeyForID. SetDataMgr has to be called before any values are requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Services.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation;
using Connectivity.Request.Document.Currency;
using Connectivity.Explorer.Item.ViewModel;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// ItemBomObjectType is a util class for the BOM Sheet and BOM tree to get the
    /// property definitions and get the property values on all the ItemObjects
    /// that are required for the grid and tree.
    /// </summary>
    public class ItemBomObjectType : IExplorerObjectType, PropertyProvider.IPropertyDefinitionProvider, PropertyProvider.IPropertyValueProvider, IPropertyEditor
    {
        private string m_context;
        /// <summary>
        /// Full provider chain. Its child providers are the BOM, item property and item instance
        /// providers; the item instance provider is left out in assign mode. Definition and value
        /// requests both come back to this object.
        /// </summary>
        private MultiPropertyProvider m_provider;
        /// <summary>
        /// Parts-only provider chain. It takes its definitions from a PartsOnlyItemBomObjectType,
        /// while its values still come from this object through GetExplorerObjectProperties.
        /// </summary>
        private MultiPropertyProvider m_partsOnlyPropProvider;
        private const string SERVICE_NAME = "ItemBomObjectType";
        #region members
        /// <summary>
        /// Builds both provider chains. The object-type fields declared further down have
        /// initializers, and those run before this body, so their PropertyProvider instances
        /// already exist when they are added here.
        /// </summary>
        public ItemBomObjectType () 
        {
            m_provider = new MultiPropertyProvider(this.Type);
            m_provider.ValueProvider = this;
            m_provider.DefinitionProvider = this;
            m_provider.SearchProvider = null;
            m_provider.Name = Resource.IDS_ITEM_ALL_FIELDS;
            m_provider.Providers.Add(m_bOMObjectType.PropertyProvider);
            m_provider.Providers.Add (m_itemPropertyObjectType.PropertyProvider);
            m_provider.Providers.Add (m_itemInstanceObjectType.PropertyProvider);

            // The parts-only chain differs from the full chain in two ways: it uses
            // m_partsOnlyBomObjectType as the first child provider, and it gets its definition
            // source from PartsOnlyItemBomObjectType instead of this object.
            m_partsOnlyPropProvider = new MultiPropertyProvider(this.Type);
            m_partsOnlyPropProvider.ValueProvider = this;

            // The helper receives the parts-only provider it belongs to and then becomes that
            // provider's definition provider.
            PartsOnlyItemBomObjectType objTypeCommon = new PartsOnlyItemBomObjectType(m_partsOnlyPropProvider);
            m_partsOnlyPropProvider.DefinitionProvider = objTypeCommon;
            m_partsOnlyPropProvider.SearchProvider = null;
            m_partsOnlyPropProvider.Name = Resource.IDS_ITEM_ALL_FIELDS;
            m_partsOnlyPropProvider.Providers.Add(m_partsOnlyBomObjectType.PropertyProvider);
            m_partsOnlyPropProvider.Providers.Add(m_itemPropertyObjectType.PropertyProvider);
            m_partsOnlyPropProvider.Providers.Add(m_itemInstanceObjectType.PropertyProvider);
        }
        
        /// <summary>
        /// Stores the data manager on the item property object type rather than on this object.
        /// GetItemDataMgr reads it back from there, so both share one reference. Value retrieval
        /// dereferences it, so it must be set first.
        /// </summary>
        public void SetDataMgr(ItemDataMgr itemDataMgr)
        {            
            m_itemPropertyObjectType.DataMgr = itemDataMgr;
        }

        ItemDataMgr GetItemDataMgr()
        {
            return m_itemPropertyObjectType.DataMgr;
        }
        #endregion members

        #region statics

        /// <summary>
        /// Marker removed from the context string by GetPersistentGridStateType. For example,
        /// "MechanicalBOMTreePartsOnly" selects the same state type as "MechanicalBOMTree".
        /// </summary>
        public const string PARTSONLY = "PartsOnly";
        /// <summary>
        /// Any context containing this substring selects the reference-designator grid state,
        /// whether or not PARTSONLY is also present.
        /// </summary>
        public const string SHOWREFDES = "ShowRefDes";

        /// <summary>
        /// Shared by every instance and filled by GetExplorerObjectProperties as definitions are
        /// requested. A later registration for the same name or id overwrites the earlier one.
        /// </summary>
        static Dictionary<string, long> m_propKeysToPropIDs = new Dictionary<string, long>();
        static Dictionary<long, string> m_propIDsToPropKeys = new Dictionary<long, string>();

        /// <summary>
        /// Returns the id last registered for a system name, or -1 if that name has not passed
        /// through GetExplorerObjectProperties yet.
        /// </summary>
        public static long GetIDForKey (string Key)
        {
            if (m_propKeysToPropIDs.ContainsKey (Key))
            {
                return m_propKeysToPropIDs[Key];
            }
            return -1;
        }

        #endregion statics

        #region IExplorerObjectType

        public string Context {
            set {
                m_context = value;
            }
        }

        /// <summary>
        /// Exposes the full chain. The parts-only chain is exposed separately through
        /// PartsOnlyPropertyProvider.
        /// </summary>
        public PropertyProvider PropertyProvider {
            get {
                return m_provider;
            }
        }

        /// <summary>
        /// Reverse lookup of GetIDForKey. Returns null for an id that has not been registered.
        /// </summary>
        public static string GetKeyForID (long Id)
        {
            if (m_propIDsToPropKeys.ContainsKey (Id))
            {
                return m_propIDsToPropKeys[Id];
            }
            return null;
        }

        #endregion // IExplorerObjectType

        #region special treatment

        /// <summary>
        /// System names sent to the "other" group even when the definition is not internal. Their
        /// values are built from ItemUIObject members and the per-name cases in
        /// GetExplorerObjectProperties, not from the property manager.
        /// </summary>
        string[] m_treatAsInternalPropDefs = new string[] { "ItemQty_BomRow", "ItemBomOrder_BomRow", "ItemDetailId_BomRow", "Number", "Title(Item,CO)", "Description(Item,CO)", "Units", "Revision", "EntityIcon", "PositionNumber_BomRow" };

        /// <summary>
        /// Object types that supply the child providers. They are created with this instance and
        /// shared by both chains.
        /// </summary>
        BOMObjectType m_bOMObjectType = new BOMObjectType();
        ItemPropertyObjectType m_itemPropertyObjectType = new ItemPropertyObjectType();
        ItemInstanceObjectType m_itemInstanceObjectType = new ItemInstanceObjectType();
        PartsOnlyBOMObjectType m_partsOnlyBomObjectType = new PartsOnlyBOMObjectType();

        #endregion
        #region public IExplorerObjectMethods
        /// <summary>
        /// Gives listed BOM row system names a fixed negative id in place of the definition's own
        /// Id; every other definition keeps its Id, and null yields 0. For example, a definition
        /// named "RowType" gets -199985 whatever its server Id is, while "Title" keeps its own. The
        /// result is what gets stored in the static name/id maps.
        /// </summary>
        private static long UpdateInternalPropDefId (PropertyDefinition propDef)
        {
            if (propDef == null)
                return 0;
            long id = propDef.Id;
            switch (propDef.SystemName) {
                case "ItemQty_BomRow":
                    id = -199998;
                    break;
                case "ItemDetailId_BomRow":
                    id = -199991;
                    break;
                case "ItemBomOrder_BomRow":
                    id = -199993;
                    break;
                case "LatestObsolete_BomRow":
                    id = -199989;
                    break;
                case "ItemIncluded_BomRow":
                    id = -199988;
                    break;
                case "PositionNumber_BomRow":
                    id = -199987;
                    break;
                case "RowType":
                    id = -199985;
                    break;
                case "GroupType":
                    id = -199984;
                    break;
                case "UnitQty":
                    id = -199986;
                    break;
                case "ItemQty":
                    id = -199983;
                    break;
                default:
                    break;
            }
            return id;
        }

        /// <summary>
        /// Rebuilds the full chain. In assign mode only the BOM and item property providers are
        /// added; otherwise the item instance provider is added as well. ReloadDefinitions then
        /// refreshes the combined definitions. The parts-only chain is not touched.
        /// </summary>
        public void UpdateProviderUnderAssignMode (bool isAssignMode)
        {
            m_provider.Providers.Clear();
            if (isAssignMode)
            {
                m_provider.Providers.Add(m_bOMObjectType.PropertyProvider);
                m_provider.Providers.Add(m_itemPropertyObjectType.PropertyProvider);
            }
            else
            {
                m_provider.Providers.Add(m_bOMObjectType.PropertyProvider);
                m_provider.Providers.Add(m_itemPropertyObjectType.PropertyProvider);
                m_provider.Providers.Add(m_itemInstanceObjectType.PropertyProvider);
            }
            m_provider.ReloadDefinitions();
        }        
        #region IPropertyDefinitionProvider
       
        public PropertyProvider PartsOnlyPropertyProvider {
            get {
                return m_partsOnlyPropProvider;
            }
        }

        /// <summary>
        /// The row type handled here. The constructor passes it to both provider chains.
        /// </summary>
        public override Type Type {
            get {
                return typeof (ItemUIObject);
            }
        }

        /// <summary>
        /// Picks a 16-pixel header icon for a fixed set of system names. Names with a "(Ver)"
        /// variant share the same icon. Every other name yields null.
        /// </summary>
        public System.Drawing.Image GetPropertyHeaderImage (PropertyDefinition propDef)
        {
            System.Drawing.Image image = null;
            if (propDef.SystemName == "NumManualAttachments")
            {
                image = FrameworkImages.GetImage (FrameworkImages.ImageIds16.Paperclip_16x16);   
            }
            else if (propDef.SystemName == "ControlledByChangeOrder")
            {
                image = FrameworkImages.GetImage (FrameworkImages.ImageIds16.ControlledByChangeOrderHeader_16x16);   
            }
            else if (propDef.SystemName == "Equivalence")
            {
                image = FrameworkImages.GetImage (FrameworkImages.ImageIds16.IconEquivalence);
            }
            else if (propDef.SystemName == "Compliance" || propDef.SystemName == "Compliance(Ver)")
            {
                image = FrameworkImages.GetImage (FrameworkImages.ImageIds16.Compliance); ;
            }
            else if (propDef.SystemName == "EntityIcon")
            {
                image = VaultImages.GetImage (VaultImages.ImageIds16.Item);
            } 
            else if (propDef.SystemName == "CategoryGlyph" || propDef.SystemName == "CategoryGlyph(Ver)")
            {
                image = SkinUtils.ImageResources.GetImage (SkinUtils.ImageResources.ImageIds16.ObjectIndicator);
            }
            else if (propDef.SystemName == "StateGlyph" || propDef.SystemName == "StateGlyph(Ver)")
            {
                image = SkinUtils.ImageResources.GetImage (SkinUtils.ImageResources.ImageIds16.Status);
            }
            else if (propDef.SystemName == "ItemIncluded_BomRow")
            {
                image = FrameworkImages.GetImage (FrameworkImages.ImageIds16.BOM_Structure);
            }
            else if (propDef.SystemName == "File!VaultStatus")
            {
                image = DocumentImages.GetImage(DocumentImages.ImageIds16.ItemBomRow_VaultStatus_16x16);
            }
            else if (propDef.SystemName == "FileLinkState")
            {
                image = Resource.File_Link_StateCurrent_16;
            }
            return image;
        }

        /// <summary>
        /// Leaves the cell appearance unchanged for every cell.
        /// </summary>
        public void ModifyCellStyle (IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, DevExpress.Utils.AppearanceObject appearance)
        {
        }

        /// <summary>
        /// Returns the type of the persistent grid state for a given context configuration.
        /// </summary>
        /// <param name="context">
        /// A context configuration which is a string.
        /// </param>
        /// <returns>
        /// Type of the state.
        /// </returns>
        public Type GetPersistentGridStateType (String context)
        {
            // The ShowRefDes check runs first, so it wins over every name in the switch below.
            if (context.Contains(SHOWREFDES))
            {
                return typeof(ItemRevBOMShowRefDesGridState);
            }
            // Removes every "PartsOnly" occurrence before matching. For example,
            // "ElectricalBOMGridPartsOnly" becomes "ElectricalBOMGrid" and selects
            // ItemRevBomElectricalGridState. Any name not listed falls back to ItemBOMGridState.
            switch(context.Replace(PARTSONLY, ""))
            {
                case "MechanicalBOMTree":
                    return typeof(ItemRevBomMechanicalTreeState);
                case "MechanicalBOMGrid":
                    return typeof(ItemRevBomMechanicalGridState);
                case "ElectricalBOMGrid":
                    return typeof(ItemRevBomElectricalGridState);
                case "ElectricalBOMTree":
                    return typeof(ItemRevBomElectricalTreeState);
                case "AddBOMFromCOTree":
                    return typeof(ItemRevBomSelectFromCOTreeState);
                case "AddBOMFromCOGrid":
                    return typeof(ItemRevBomSelectFromCOGridState);
                default:
                    return typeof(ItemBOMGridState);
            }
        }

        /// <summary>
        /// obtains and adds property values for the explorerObjects.
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="args"></param>
        public void GetPropertyValues (BackgroundWorker worker, PropertyProvider.PropertyRetrievalArguments args)
        {
            // Refreshes the lifecycle cache held by ItemUI before any values are gathered for this
            // pass.
            ItemUI.RefreshLifecycleCache();
 	        // - sets to true if the worker is non-null.
            if (worker != null)
                m_useThreading = true;
            
            try {
                // CommonGetPropertyValues receives this object as the provider together with the
                // current DateOfInterest. Any exception is shown to the user through
                // Library.ShowError and is not passed to the worker's caller.
                ItemObjectType.CommonGetPropertyValues (this, worker, args, DateOfInterest);
            } 
            catch (System.Exception ex)
            {
                Library.ShowError (ex, null);
            }

            // Runs after the catch as well, so a failed background pass does not leave the next
            // synchronous call in threading mode.
            m_useThreading = false;
        }

        /// <summary>
        /// Synchronous path: fills a Hashtable that maps each row to its own Hashtable of system
        /// name to value, then converts it. m_useThreading is left as it is, so it stays false
        /// unless a background pass is running.
        /// </summary>
        public PropertyProvider.PropertyRetrievalValues GetPropertyValues(PropertyProvider.PropertyRetrievalArguments args)
        {
            Hashtable results = new Hashtable();
            
            GetExplorerObjectProperties(args.RetrievalObjects, args.Definitions, results);

            return PropertyProvider.PropertyRetrievalValues.FromHashtable(results);
        }

        #endregion // IPropertyDefinitionProvider

        #region IPropertyValueProvider implementation
        /// <summary>
        /// True only while the BackgroundWorker overload is running. While it is true, thumbnail
        /// definitions are not collected for the batched fetch at the end of
        /// GetExplorerObjectProperties.
        /// </summary>
        bool m_useThreading;
        /// <summary>
        /// Fills results[row][systemName] for each requested definition. First it classifies the
        /// rows, then it sorts the definitions into four groups: thumbnails, associations,
        /// ordinary, and other. Each group is fetched from its own source: the property manager,
        /// one GetPropertyValues request over the BomRows, ItemUIObject members, or batched
        /// property manager calls. An earlier group's entry normally stops a later group from
        /// writing the same key.
        /// </summary>
        public void GetExplorerObjectProperties (IEnumerable explorerObjects, IEnumerable properties, Hashtable results)
        {
            // Read from the item property object type; set through SetDataMgr.
            ItemDataMgr dataMgr = GetItemDataMgr();
            if (m_propIDsToPropKeys == null)
                m_propIDsToPropKeys = new Dictionary<long, string>();
            if (m_propKeysToPropIDs == null)
                m_propKeysToPropIDs = new Dictionary<string, long>();

            List<ItemUIObject> itemRevisions = new List<ItemUIObject>();
            List<ItemUIObject> itemRevisionsAndGroups = new List<ItemUIObject>();

            bool isNumberProp = false;
            List<ItemUIObject> allObjects = new List<ItemUIObject>();

            // Objects that are not ItemUIObject are skipped. Rows with a BOMComponent go only to
            // itemRevisionsAndGroups. All other rows go to itemRevisions, and also to
            // itemRevisionsAndGroups when their revision carries the Latest status flag.
            // itemRevisions alone feeds the thumbnail batches.
            foreach (IExplorerObject explorerObj in explorerObjects)
            {
                ItemUIObject itemobject = explorerObj as ItemUIObject;
                if (itemobject != null)
                {
                    allObjects.Add(itemobject);
                    if (itemobject.BOMComponent != null)
                    {
                        itemRevisionsAndGroups.Add(itemobject);
                    }
                    else
                    {
                        itemRevisions.Add(itemobject);
                        // Tests the Latest bit of the status flags; other bits may be set at the
                        // same time.
                        if (((ItemRevisionStatusType) itemobject.ItemRevision.ItemRevision.Status & ItemRevisionStatusType.Latest) != 0)
                        {
                            itemRevisionsAndGroups.Add (itemobject);
                        }
                    }
                }
            }

            List<PropertyDefinition> propDefs = new List<PropertyDefinition>();
            List<PropertyDefinition> associatedPropDefs = new List<PropertyDefinition>();
            List<PropertyDefinition> otherPropDefs = new List<PropertyDefinition>();
            List<PropertyDefinition> associatedFileTypePropDefs = new List<PropertyDefinition>();
            
            List<string> boolStrings = new List<string>();

            foreach (PropertyDefinition propdef in properties)
            {
                // A reference-designator definition is registered under the id of its single
                // dependency. If it has zero or several dependencies, it is not registered at all.
                if (propdef.IsRefDesPropDef())
                {
                    // remember the direct mapping of ID to PropName for use by the setter later. We have to return the PropName.
                    if (propdef.Dependencies.Count == 1)
                    {
                        PropertyDefinition nextLevelDef = propdef.Dependencies[0];
                        m_propKeysToPropIDs[propdef.SystemName] = nextLevelDef.Id;
                        m_propIDsToPropKeys[nextLevelDef.Id] = propdef.SystemName;
                    }
                }
                else
                {
                    // Every other definition is registered under its adjusted id from
                    // UpdateInternalPropDefId.
                    long propID = UpdateInternalPropDefId(propdef);
                    m_propKeysToPropIDs[propdef.SystemName] = propID;
                    m_propIDsToPropKeys[propID] = propdef.SystemName;
                }

                // Membership test against the ten names listed in m_treatAsInternalPropDefs.
                List<string> systemNameList = new List<string>(m_treatAsInternalPropDefs);
                bool specialTreatment = systemNameList.Contains(propdef.SystemName);
                bool isAssociation = PropertyUtils.IsAssociationPropertyDefinition(propdef);

                // Routing order: thumbnails when not threaded, then association definitions, then
                // non-internal definitions outside the special list, and everything else last.
                // When threaded, thumbnail definitions fall through to the later tests.
                if (m_useThreading == false && propdef.DataType == PropertyDefinition.EDataType.Thumbnail)
                {
                    associatedFileTypePropDefs.Add(propdef);
                }
                else if (isAssociation)
                {
                    associatedPropDefs.Add(propdef);
                }
                else if (!propdef.IsInternal && !specialTreatment)
                {
                    propDefs.Add(propdef);
                    if (propdef.SystemName == "Number")
                        isNumberProp = true;
                }
                else
                {
                    otherPropDefs.Add(propdef);
                }

                // Values for these two names are later turned from true/false text into the
                // localized yes/no strings.
                if (propdef.SystemName == "Equivalence" || propdef.SystemName == "ControlledByChangeOrder")
                {
                    boolStrings.Add(propdef.SystemName);
                }
            }

            // Ordinary properties: one property manager call covers every row, then each cell
            // takes the uncommitted edit if there is one, otherwise the cached value.
            if (propDefs.Count > 0)
            {
                Dictionary<ItemUIObject, ItemProperties> itemPropsForObject;
                try
                {
                    // If this call throws, the method returns at once. The association, other and
                    // thumbnail groups are then not filled for this pass either.
                    itemPropsForObject = dataMgr.PropertyManager.GetItemProperties(allObjects, propDefs);
                }
                catch
                {
                    return;
                }

                foreach (KeyValuePair<ItemUIObject, ItemProperties> pair in itemPropsForObject)
                {
                    if (!results.ContainsKey(pair.Key))
                        results.Add(pair.Key, new Hashtable());

                    Hashtable result = results[pair.Key] as Hashtable;
                    // cachedValues holds the stored values and uncommittedValues holds the pending
                    // edits, both for the row's item revision.
                    List<PropertyValue> cachedValues = pair.Value.GetPropertyValueList(pair.Key.ItemRevision.ItemRevision);
                    List<PropertyValue> uncommittedValues = dataMgr.TryGetUncommittedPropValueChanges(pair.Key.ItemRevision.ItemRevision);

                    foreach (PropertyDefinition propDef in propDefs)
                    {
                        object value = null;

                        PropertyValue pvEditChanges = null;
                        // Internal definitions are matched by system name and others by Id, in
                        // both the uncommitted and the cached lists.
                        if (propDef.IsInternal)
                        {
                            pvEditChanges = uncommittedValues.Find(delegate (PropertyValue val) { return val.PropertyDefinition.SystemName == propDef.SystemName; });
                        }
                        else
                        {
                            pvEditChanges = uncommittedValues.Find(delegate (PropertyValue val) { return val.PropertyDefinition.Id == propDef.Id; });
                        }

                        if (pvEditChanges != null)
                        {
                            value = pvEditChanges.Value;
                        }
                        else 
                        {
                            PropertyValue val = null;
                            if (propDef.IsInternal)
                            {
                                val = cachedValues.Find(delegate (PropertyValue val_) { return val_.PropertyDefinition.SystemName == propDef.SystemName; });
                            }
                            else
                            {
                                val = cachedValues.Find(delegate (PropertyValue val_) { return val_.PropertyDefinition.Id == propDef.Id; });
                            }
                            if (val != null)
                            {
                                value = val.Value;
                            }
                        }

                        // The result key is the system name registered for the definition's Id. If
                        // no name is registered, the value is dropped. If the key is already
                        // present, the first value is kept.
                        string checkSystemName = null;
                        m_propIDsToPropKeys.TryGetValue(propDef.Id, out checkSystemName);
                        if (checkSystemName != null && !result.ContainsKey(checkSystemName))
                        {
                            if (value != null)
                            {
                                if (boolStrings.Contains (checkSystemName))
                                {
                                    // Example: "True " trims to "True", which matches
                                    // true.ToString() without regard to case, so the cell gets the
                                    // localized yes string. Text that is neither true nor false
                                    // stays as it is.
                                    if (string.Compare (value.ToString ().Trim (), true.ToString (), true) == 0)
                                    { // we return Yes to client rather than true
                                        value = Resource.IDS_BOOLVALUE_TRUE.Trim();
                                    }
                                    else if (string.Compare (value.ToString ().Trim (), false.ToString (), true) == 0)
                                    {
                                        value = Resource.IDS_BOOLVALUE_FALSE.Trim();
                                    }
                                }
                            }
                            // A missing thumbnail is replaced with the empty item thumbnail
                            // resource, so the cell is never null.
                            if (checkSystemName == "Thumbnail" && value == null)
                            {
                                value = Connectivity.Request.Item.Resource.EmptyItemThumbnail;
                            }

                            if (checkSystemName == "Compliance" || checkSystemName == "Compliance(Ver)")
                            {
                                // The stored number is cast to ComplianceEnum and replaced with
                                // its display string. Numbers outside the listed cases keep their
                                // original value.
                                switch ((ComplianceEnum)(Convert.ToInt32(value)))
                                {
                                    case ComplianceEnum.NotCalculated:
                                        value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NotCalculated;
                                        break;
                                    case ComplianceEnum.Compliant:
                                        value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.Compliant;
                                        break;
                                    case ComplianceEnum.NonCompliant:
                                        value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantFormat;
                                        break;
                                    case ComplianceEnum.NonCompliantWriteBack:
                                        value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantWriteBack;
                                        break;
                                    case ComplianceEnum.NonCompliantWriteBackAndFormat:
                                        value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantWriteBackAndFormat;
                                        break;
                                    case ComplianceEnum.CompliancePending:
                                        value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.CompliancePending;
                                        break;
                                    case ComplianceEnum.ComplianceError:
                                        value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.ComplianceError;
                                        break;
                                }
                            }

                            // add formatted values
                            if (checkSystemName == "FileLinkState")
                            {
                                // Replaces the raw link state with its display value from the
                                // framework's FileLinkState helper.
                                value = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.FileLinkState.GetDisplayValue(value);
                            }
                            result.Add(checkSystemName, value);
                        }
                    }
                }
            }

            // When Number went through the ordinary path, it is overwritten: groups show the BOM
            // component name and latest revisions show the item number. Rows outside
            // itemRevisionsAndGroups keep the fetched value.
            if ((itemRevisionsAndGroups.Count > 0 ) && isNumberProp == true)
            {
                foreach ( ItemUIObject itemObj in itemRevisionsAndGroups)
                {
                    Hashtable result = results[itemObj] as Hashtable;

                    if (itemObj.BOMComponent != null)
                    {
                        result["Number"] = itemObj.BOMComponent.Name;
                    }
                    else
                    {
                        result["Number"] = itemObj.ItemRevision.ItemRevision.ItemNumber;
                    }
                }
            }

            // Association properties are read from each row's BomRow entity in a single request
            // covering all rows. Uncommitted edits on the BomRow win over the fetched values.
            if (associatedPropDefs.Count > 0)
            {
                // gets the property values for the BomRows of all objects.
                List<IEntity> bomRowList = new List<IEntity>();
                allObjects.ForEach(
                    delegate(ItemUIObject uiObj)
                    {
                        bomRowList.Add(uiObj.BomRow);
                    });
                // Runs synchronously through the shared request executor on the current
                // connection.
                GetPropertyValues requestAssocProps = new GetPropertyValues(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, bomRowList, associatedPropDefs);
                Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(requestAssocProps);
                List<PropertyValue> assocPropValues = requestAssocProps.Result.GetValues();

                foreach (ItemUIObject itemUIObj in allObjects)
                {
                    // Hashtable of hashtables that will be returned to the client
                    Hashtable result = results[itemUIObj] as Hashtable;
                    // Creates the row's table when the ordinary group did not.
                    if (result == null)
                    {
                        result = new Hashtable();
                        results[itemUIObj] = result;
                    }
                    // Fetched values are matched to this row by the BomRow's EntityIterationId.
                    List<PropertyValue> currentObjectValues = assocPropValues.FindAll(delegate(PropertyValue val) { return val.Entity.EntityIterationId == itemUIObj.BomRow.EntityIterationId; });
                    List<PropertyValue> uncommittedValues = dataMgr.TryGetUncommittedPropValueChanges(itemUIObj.BomRow);

                    foreach (PropertyDefinition propDef in associatedPropDefs)
                    {
                        PropertyValue editedValue = null;

                        if (propDef.IsInternal)
                        {
                            editedValue = uncommittedValues.Find(delegate(PropertyValue val) { return val.PropertyDefinition.SystemName == propDef.SystemName; });
                        }
                        else
                        {
                            editedValue = uncommittedValues.Find(delegate(PropertyValue val) { return val.PropertyDefinition.Id == propDef.Id; });
                        }

                        if (editedValue != null)
                        {
                            // Hashtable.Add throws on a key that already exists, so each
                            // association name can be added once per row.
                            result.Add(editedValue.PropertyDefinition.SystemName, editedValue.Value);
                            continue;
                        }

                        PropertyValue currentValue = null;
                        if (propDef.IsInternal == true)
                        {
                            currentValue = currentObjectValues.Find(delegate(PropertyValue val) { return val.PropertyDefinition.SystemName == propDef.SystemName; });
                        }
                        else
                        {
                            currentValue = currentObjectValues.Find(delegate(PropertyValue val) { return val.PropertyDefinition.Id == propDef.Id; });
                        }

                        // if found, add by SystemName to the results Hashtable
                        if (currentValue != null)
                        {
                            result.Add(currentValue.PropertyDefinition.SystemName, currentValue.Value);
                        }
                    }
                }
            }

            // Handles internal and specially treated definitions. Reference-designator definitions
            // are fetched in bulk from the property manager; the others are built one cell at a
            // time from the row's own members.
            if (otherPropDefs.Count > 0 )
            { // this block gets the associated Item Revision values or values for the itemUIObject using that item revision.
                List<PropertyDefinition> itemRevisionProps = new List<PropertyDefinition>();

                foreach (PropertyDefinition itemRevProp in otherPropDefs)
                {
                    if (itemRevProp.IsRefDesPropDef())
                    {
                        itemRevisionProps.Add(itemRevProp);
                    }
                }

                if (itemRevisionProps.Count > 0)
                {
                    // first get the item revision association properties.
                    Dictionary<ItemUIObject, ItemProperties> itemRevPropsForObject = dataMgr.PropertyManager.GetItemProperties(allObjects, itemRevisionProps);
                    // Every entry in the returned property item dictionary is copied under its own
                    // key, unless that key is already set for the row.
                    foreach (KeyValuePair<ItemUIObject, ItemProperties> pair in itemRevPropsForObject)
                    {
                        if (!results.ContainsKey(pair.Key))
                            results.Add(pair.Key, new Hashtable());

                        Hashtable result = results[pair.Key] as Hashtable;
                        ItemProperties itemProperties = pair.Value;
                        Dictionary<string, PropertyItem> propertyItemDict = itemProperties.GetPropertyItemDictionary();
                        foreach (string key in propertyItemDict.Keys)
                        {
                            if (!result.ContainsKey(key))
                            {
                                result.Add(key, propertyItemDict[key].Value);
                            }
                        }
                    }
                }

                // loop again
                foreach (ItemUIObject itemUIObj in allObjects)
                {
                    Hashtable result = results[itemUIObj] as Hashtable;
                    if (result == null)
                    {
                        result = new Hashtable();
                        results[itemUIObj] = result;
                    }

                    // Per-row cache for the attachment lookup. Once a modeled or native attachment
                    // is found, it is reused for the row's remaining file-type definitions. If
                    // none is found, the lookup is repeated for each such definition.
                    FileAssociation assoc = null;
                    foreach (PropertyDefinition prop in otherPropDefs)
                    {
                        if (result != null && !result.ContainsKey (prop.SystemName))
                        {
                            try
                            {
                                if (prop.SystemName == "ItemQty_BomRow")
                                {
                                    // Root rows show "-" for quantity, BOM order, detail id and
                                    // position number.
                                    if (itemUIObj.IsRootObject)
                                        result.Add(prop.SystemName, "-");
                                    else
                                        result.Add (prop.SystemName, itemUIObj.GetQuantity(dataMgr).ToString());
                                }
                                else if (prop.SystemName == "ItemBomOrder_BomRow")
                                {
                                    if (itemUIObj.IsRootObject)
                                        result.Add(prop.SystemName, "-");
                                    else
                                        result.Add (prop.SystemName, itemUIObj.GetBomOrder(dataMgr).ToString());
                                }
                                else if (prop.SystemName == "ItemDetailId_BomRow")
                                {
                                    if (itemUIObj.ItemRevision != null)
                                    {

                                        // The detail id is looked up from the BOM link master id,
                                        // the root id and the row's occurrence path before the
                                        // root check, even though root rows then display "-".
                                        string detailId = dataMgr.GetDetailId(itemUIObj.ItemBOMLinkMasterId, itemUIObj.RootIID, itemUIObj.GenerateOccurrencePath());

                                        if (itemUIObj.IsRootObject)
                                            result.Add(prop.SystemName, "-");
                                        else
                                            result.Add(prop.SystemName, detailId);
                                    }
                                    else
                                    {
                                        // Rows without a revision get an empty string rather than
                                        // null.
                                        result.Add(prop.SystemName, String.Empty);
                                    }                                    
                                }
                                else if (prop.SystemName == "Number")
                                {
                                    result.Add (prop.SystemName, itemUIObj.Name);
                                }
                                else if (prop.SystemName == "Title(Item,CO)")
                                {
                                    object newValue = null;
                                    // Title, description, units and unit id prefer a pending
                                    // change on the item revision when the row is an item
                                    // revision; otherwise they use the row's own member.
                                    if (itemUIObj.IsItemRevision && dataMgr.TryGetUncommittedPropValueChange ( itemUIObj.ItemRevision.ItemRevision, prop, out newValue))
                                    {
                                        result.Add (prop.SystemName, newValue as string);
                                    }
                                    else
                                    {
                                        result.Add (prop.SystemName, itemUIObj.Title);
                                    }
                                }
                                else if (prop.SystemName == "Description(Item,CO)")
                                {
                                    object newValue = null;
                                    if (itemUIObj.IsItemRevision && dataMgr.TryGetUncommittedPropValueChange ( itemUIObj.ItemRevision.ItemRevision, prop, out newValue))
                                    {
                                        result.Add (prop.SystemName, newValue as string);
                                    }
                                    else
                                    {
                                        result.Add (prop.SystemName, itemUIObj.Description);
                                    }
                                }
                                else if (prop.SystemName == "Units")
                                {
                                    object newValue = null;
                                    if (itemUIObj.IsItemRevision && dataMgr.TryGetUncommittedPropValueChange ( itemUIObj.ItemRevision.ItemRevision, prop, out newValue))
                                    {
                                        result.Add (prop.SystemName, newValue as string);
                                    }
                                    else
                                    {
                                        result.Add (prop.SystemName, itemUIObj.Unit);
                                    }
                                }
                                else if (prop.SystemName == "UnitId")
                                {
                                    object newValue = null;
                                    if (itemUIObj.IsItemRevision && dataMgr.TryGetUncommittedPropValueChange ( itemUIObj.ItemRevision.ItemRevision, prop, out newValue))
                                    {
                                        // The pending value must be a boxed long. If it is not,
                                        // the cast throws and the surrounding catch leaves UnitId
                                        // out for this row.
                                        result.Add (prop.SystemName, (long)newValue);
                                    }
                                    else
                                    {
                                        result.Add (prop.SystemName, itemUIObj.UnitId);
                                    }
                                }
                                else if (prop.SystemName == "Revision")
                                {
                                    result.Add (prop.SystemName, itemUIObj.Revision);
                                }
                                else if (prop.SystemName == "EntityIcon")
                                {
                                    // Produces a string naming an icon or a state, not an image.
                                    // Rows in add-from-change-order mode show whether the revision
                                    // can be added. Groups show an icon by diff state and BOM
                                    // inclusion. Items excluded from the BOM in the normal state
                                    // get the excluded icon; other items show their diff state
                                    // name. Rows without a revision get the unparameterized icon.
                                    if (itemUIObj.ItemRevision != null)
                                    {
                                        if (itemUIObj.AddFromCOMode)
                                        {
                                            // Already being controlled takes precedence over the
                                            // AddToCO value. If none of the three tests match, no
                                            // value is added.
                                            if (itemUIObj.ItemRevision.ItemRevision.ControlledByChangeOrder)
                                                result.Add(prop.SystemName, ItemRevision.AddToCOTypes.AddAlreadyControlled.ToString());
                                            else if (itemUIObj.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.OkToAdd)
                                                result.Add(prop.SystemName, ItemRevision.AddToCOTypes.OkToAdd.ToString());
                                            else if (itemUIObj.ItemRevision.ItemRevision.AddToCO == ItemRevision.AddToCOTypes.NotOkToAdd)
                                            {
                                                result.Add(prop.SystemName, ItemRevision.AddToCOTypes.NotOkToAdd.ToString());
                                            }
                                        }
                                        else
                                        {
                                            if (itemUIObj.IsGroup)
                                            {
                                                // Diff states not listed in the switch add nothing
                                                // for a group.
                                                switch (itemUIObj.DiffState)
                                                {
                                                    case ItemUIObject.ItemUIDiffStates.NORMAL:
                                                        if (itemUIObj.GetIsIncludedInBOM(dataMgr))
                                                            result.Add(prop.SystemName, VaultImages.ImageIds16.ItemList_16x16.ToString());
                                                        else
                                                            result.Add(prop.SystemName, VaultImages.ImageIds16.ItemList_ExcludedFromBOM_16x16.ToString());
                                                        break;
                                                    case ItemUIObject.ItemUIDiffStates.ADDED:
                                                        result.Add(prop.SystemName, VaultImages.ImageIds16.ItemList_Added_16x16.ToString());
                                                        break;
                                                    case ItemUIObject.ItemUIDiffStates.DELETED:
                                                        result.Add(prop.SystemName, VaultImages.ImageIds16.ItemList_Deleted_16x16.ToString());
                                                        break;
                                                    case ItemUIObject.ItemUIDiffStates.PROPCHANGED:
                                                        result.Add(prop.SystemName, VaultImages.ImageIds16.ItemList_PropChanged_16x16.ToString());
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                if (itemUIObj.DiffState == ItemUIObject.ItemUIDiffStates.NORMAL &&
                                                    !itemUIObj.GetIsIncludedInBOM(dataMgr))
                                                {
                                                    result.Add(prop.SystemName, VaultImages.ImageIds16.Item_ExcludedFromBOM_16x16.ToString());
                                                }
                                                else
                                                {
                                                    result.Add(prop.SystemName, itemUIObj.DiffState.ToString());
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        result.Add(prop.SystemName, VaultImages.ImageIds16.Item_Unparameterized_16x16.ToString());
                                    }
                                }

                                // LATEST_OBSOLETE
                                else if (prop.SystemName == "LatestObsolete_BomRow")
                                {
                                    // for the latest radio button
                                    if (itemUIObj.ItemRevision != null)
                                    {
                                        // Checks the tip revision of the same master, not the
                                        // revision shown in the row.
                                        ItemRevision latestItemRev = dataMgr.GetTipItemRevisionByMasterID(itemUIObj.ItemRevision.ItemRevision.MasterID);

                                        // Stores a nullable flag: null when no lifecycle
                                        // information exists, otherwise whether the tip revision
                                        // is obsolete.
                                        if (latestItemRev.LifecycleInfo == null)
                                        {
                                            result.Add(prop.SystemName, null); // no explicit lifecycle definition assigned
                                        }
                                        else
                                        {
                                            result.Add(prop.SystemName, latestItemRev.LifecycleInfo.IsObsolete);
                                        }
                                    }
                                    else
                                    {
                                        result.Add(prop.SystemName, null);
                                    }
                                }

                                else if (prop.SystemName == "ItemIncluded_BomRow")
                                {
                                    // Stored as a bool. GetDataTip accepts both "True" and the
                                    // localized yes text for this column.
                                    result.Add(prop.SystemName, itemUIObj.GetIsIncludedInBOM(dataMgr));
                                }
                                else if (prop.SystemName == "PositionNumber_BomRow")
                                {
                                    if (itemUIObj.IsRootObject)
                                        result.Add(prop.SystemName, "-");
                                    else
                                        result.Add (prop.SystemName, itemUIObj.GetPositionNumber(dataMgr));
                                }
                                else if (prop.SystemName == "File!VaultStatus")
                                {
                                    // Order of precedence: a locked revision gets the silver lock;
                                    // then a new revision gets the uncommitted icon; then a
                                    // reserved revision gets the editable icon; then a failed
                                    // reservation gets the can't-edit icon; anything else gets a
                                    // blank cell. GetDataTip maps these same values back to
                                    // tooltips.
                                    if (itemUIObj.ItemRevision != null)
                                    {
                                        // ItemRevision is not locked
                                        if(!itemUIObj.ItemRevision.ItemRevision.Locked)
                                        {
                                            // uncommitted new item revision (for add from COs that have new rows)
                                            if (itemUIObj.ItemRevision.ItemRevision.IsNew)
                                            {
                                                result.Add(prop.SystemName, GeneralUtils.VAULT_STATUS_UNCOMMITTEDTIP_ICON);
                                            }
                                            else
                                            {
                                                // Reserved in data mgr
                                                if (dataMgr.IsReserved(itemUIObj.ItemRevision.ItemRevision))
                                                {
                                                    result.Add(prop.SystemName, GeneralUtils.VAULT_STATUS_EDITABLE_ICON);
                                                }
                                                
                                                else if (dataMgr.ItemFailedReserve(itemUIObj.ItemRevision.ItemRevision.EntityMasterId))
                                                {
                                                    result.Add(prop.SystemName, GeneralUtils.VAULT_STATUS_CANTEDIT_ICON);
                                                }
                                                // Not editable 
                                                else
                                                {
                                                    result.Add(prop.SystemName, GeneralUtils.VAULT_STATUS_BLANK_CELL);
                                                }   
                                            }
                                        }
                                        // Auditable marks
                                        else
                                        {
                                            result.Add(prop.SystemName, GeneralUtils.VAULT_STATUS_SILVER_LOCK);                                       
                                        }                               
                                    }
                                    // Item Revision is null
                                    else
                                    {
                                        result.Add(prop.SystemName, GeneralUtils.VAULT_STATUS_BLANK_CELL);
                                    }
                                }
                                else
                                { // must be an associated File Type property.
                                    // Every remaining name is treated as a file-type column. The
                                    // first attachment whose link type is modeled or native
                                    // supplies the file name or version. Errors while reading
                                    // attachments are swallowed, and the row then gets null.
                                    if (assoc == null && itemUIObj.ItemRevision != null)
                                    {
                                        try
                                        {
                                            List<FileAssociation> assocList = itemUIObj.ItemRevision.ItemRevision.GetFileAssociations (ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment);
                                            if (assocList != null && assocList.Count > 0)
                                            {
                                                foreach (FileAssociation fileAssoc in assocList)
                                                {
                                                    if (fileAssoc.FileLinkType == ItemFileLinkType.Modeled || fileAssoc.FileLinkType == ItemFileLinkType.Native)
                                                    {
                                                        assoc = fileAssoc;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // With an attachment found, names other than the two listed
                                    // below add nothing.
                                    if (assoc == null)
                                    {
                                        result.Add (prop.SystemName, null);
                                    }
                                    else if (prop.SystemName == "ItemAssocFile_BomRow")
                                    {
                                        result.Add (prop.SystemName, assoc.FileName);
                                    }
                                    else if (prop.SystemName == "ItemAssocFileVersion_BomRow")
                                    {
                                        result.Add (prop.SystemName, assoc.FileVersion);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            // Thumbnails are fetched in batches so that each request stays under the MTOM
            // mime-part limit, one part being held back. Example: a limit of 101 gives 100 cells;
            // with 3 thumbnail definitions that allows 33 rows per request, so 70 revisions go in
            // batches of 33, 33 and 4. Only rows without a BOMComponent are fetched.
            if (m_useThreading == false && associatedFileTypePropDefs.Count > 0)
            {
                int cellsRequested = 0;
                int mimepartmaxcell = WebServiceManager.Internal.GetMtomMaxMimeParts() - 1;
                int maxRowsPerRequest = mimepartmaxcell / associatedFileTypePropDefs.Count; 
                int startParent = 0;
                // this is an iteration thru the parent objects
                // the iteration thru the associations should be done when the call is made.
                while (startParent < itemRevisions.Count)
                {
                    // The last batch is cut to the rows that remain so that GetRange stays in
                    // bounds.
                    if (startParent + maxRowsPerRequest > itemRevisions.Count)
                    {
                        cellsRequested = itemRevisions.Count - startParent;
                    }
                    else 
                    {
                        cellsRequested = maxRowsPerRequest;
                    }

                    Dictionary<ItemUIObject, ItemProperties> itemPropsForObject = dataMgr.PropertyManager.GetItemProperties(itemRevisions.GetRange(startParent,cellsRequested), associatedFileTypePropDefs);
                    foreach (KeyValuePair<ItemUIObject, ItemProperties> pair in itemPropsForObject)
                    {
                        // check to see if item exists already in the result set.. it should not.
                        if (!results.ContainsKey(pair.Key))
                            results.Add(pair.Key, new Hashtable());

                        Hashtable result = results[pair.Key] as Hashtable;
                        // get property item values 
                        foreach (PropertyItem item in pair.Value.GetPropertyItemList())
                        {
                            string strdefid = null;
                            // Values are keyed by the system name registered for each item's
                            // definition id and written through the indexer, which overwrites any
                            // earlier value.
                            m_propIDsToPropKeys.TryGetValue(item.PropertyDefinitionID, out strdefid);
                            // should never be null
                            if (strdefid != null)
                            {
                                result[strdefid] = item.Value;
                            }
                        }
                    }    
                    // Advances by the full batch size even after a shorter last batch; the loop
                    // condition then ends the loop.
                    startParent += maxRowsPerRequest;
                }
            }
        }
        #endregion // IPropertyValueProvider implementation

        #region IPropertyEditor implementation
        /// <summary>
        /// Gets the property editor that should be used to edit the BOM cells.
        /// </summary>
        public IPropertyEditor PropertyEditor
        {
            get
            {
                return null;
            }
            set
            {
            }
        }


        /// <summary>
        /// Gets the localized name of the editor.
        /// </summary>
        public string Name
        {
            get { return Resource.IDS_ITEM_ALL_FIELDS; }
        }

        #endregion // BomSheet.IPropertyEditor implementation

        /// <summary>
        /// Never overrides the cell text; every cell shows its normal formatted value.
        /// </summary>
        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef,
            string strCurrentValue, object currentValue)
        {
            return null;
        }

        /// <summary>
        /// Starts from the cell's display text and replaces it for the system names listed below;
        /// every other column shows its own text as the tooltip.
        /// </summary>
        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            string toolTip = strCurrentValue;
            string strYesValue = Resource.IDS_BOOLVALUE_TRUE.Trim();
            int nAttachments;
            switch (propDef.SystemName)
            {
                case "NumManualAttachments":
                    nAttachments = 0;
                    try
                    {
                        // Text that is not a number counts as zero attachments and gets the
                        // no-attachments message.
                        nAttachments = Convert.ToInt32(strCurrentValue);
                    }
                    catch
                    {
                        nAttachments = 0;
                    }
                    if (nAttachments == 0)
                    {
                        toolTip = Resource.IDS_NO_ATTACHMENTS;
                    }
                    else
                    {
                        toolTip = string.Format(Resource.IDS_NUM_ATTACHMENTS, nAttachments);
                    }
                    break;
                case "Thumbnail":
                    toolTip = null;
                    break;
                case "ControlledByChangeOrder":
                    // When the localized yes string is empty, the tooltip stays as the cell text.
                    if (StringUtils.IsNullOrEmpty(strYesValue))
                        break;
                    if ((string.Compare (strCurrentValue, strYesValue, true) == 0) && (explorerObject as ItemUIObject).ItemRevision != null)
                    {
                        toolTip = Resource.IDS_CONTROLLED_BY_CHANGE_ORDER_TOOLTIP;
                        ItemRevision itemRevision = (explorerObject as ItemUIObject).ItemRevision.ItemRevision;
                        // Queries the change order service for every change order that holds this
                        // item master, on each tooltip request.
                        List<ChangeOrderItemRevision> coItems = COServices.Instance.GetChangeOrderItemRevisionsByItemId (ConnectionManager.Instance.Connection, itemRevision.MasterID);
                        // With exactly one change order, its number is appended whatever its
                        // state. With several, the first one in list order that is not Cancelled
                        // or Closed is appended. If none qualifies, the text has no number.
                        if (coItems.Count == 1)
                        {
                            ChangeOrderItemRevision coItem = coItems [0];
                            toolTip += "\n# " + coItem.ChangeOrder.Number;
                        }
                        else
                        {
                            foreach ( ChangeOrderItemRevision coItem in coItems)
                            {
                                if ( coItem.ChangeOrder.StateName != "Cancelled" && coItem.ChangeOrder.StateName != "Closed")
                                {
                                    // Pending, Approved or Rejected
                                    toolTip +="\n# "+ coItem.ChangeOrder.Number;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        toolTip = Resource.IDS_NOT_CONTROLLED_BY_CHANGE_ORDER_TOOLTIP;
                    }
                    break;
                case "Equivalence":
                    // Only a yes value gets the equivalence tooltip; any other value keeps the
                    // cell text.
                    if (string.Compare(strCurrentValue, strYesValue, true) != 0)
                        break;
                    toolTip = Resource.IDS_HAS_EQUIVALENCE_TOOLTIP;
                    break;
                case "EntityIcon":
                    // The icon column gets an empty tooltip.
                    toolTip = string.Empty;
                    break;
                case "CategoryGlyph":
                case "CategoryGlyph(Ver)":
                    {
                        var uiObj = explorerObject as ItemUIObject;
                        // Category and state tooltips need an ItemUIObject with a revision and
                        // non-empty cell text; otherwise the cell text is kept.
                        if (null == uiObj || (string.IsNullOrEmpty(strCurrentValue)) || (null == uiObj.ItemRevision))
                            break;
                        toolTip = ItemUI.ItemCategoryName (uiObj.ItemRevision.ItemRevision);
                        break;
                    }
                case "StateGlyph":
                case "StateGlyph(Ver)":
                    {
                        var uiObj = explorerObject as ItemUIObject;
                        if (null == uiObj || (string.IsNullOrEmpty(strCurrentValue)) || (null == uiObj.ItemRevision))
                            break;
                        toolTip = ItemUI.LifecycleStateName(uiObj.ItemRevision.ItemRevision);
                        break;
                    }

                case "LatestObsolete_BomRow":
                    // Compares the cell text with the localized yes string, without regard to
                    // case. Anything else clears the tooltip.
                    if (string.Compare(strCurrentValue, strYesValue, true) == 0)
                    {
                        toolTip = Resource.IDS_ITEM_HAS_LATEST_OBSOLETE;
                    }
                    else
                    {
                        toolTip = String.Empty;
                    }
                    break;
                case "ItemIncluded_BomRow":
                    if (currentCellValue == null)
                        break;

                    // Accepts both the localized yes text and "True", because this column holds a
                    // bool value, not a converted yes/no string.
                    if (string.Compare(currentCellValue.ToString(), strYesValue, true) == 0 || string.Compare(currentCellValue.ToString(), true.ToString(), true) == 0)
                    {
                        toolTip = Resource.IDS_BOM_ON_TOOLTIP;
                    }
                    else
                    {
                        toolTip = Resource.IDS_BOM_OFF_TOOLTIP;
                    }
                    break;
                case "File!VaultStatus":
                {
                    // Maps each vault status value written by GetExplorerObjectProperties to its
                    // tooltip. Unknown or null values clear the tooltip.
                    if (currentCellValue != null)
                    {
                        // Return the common "included in versioning" icon with an auditable lock 
                        if (string.Compare(currentCellValue.ToString(), GeneralUtils.VAULT_STATUS_SILVER_LOCK, true) == 0)
                        {
                            toolTip = Resource.IDS_ITEM_VAULT_STATUS_SILVER_LOCK;
                        }
                        // Return the pencil lock edit icon
                        else if (string.Compare(currentCellValue.ToString(), GeneralUtils.VAULT_STATUS_EDITABLE_ICON, true) == 0)
                        {
                            toolTip = Resource.EditableItemBomRowVaultStatusTooltip;
                        }
                        // Return the can't edit icon
                        else if (string.Compare(currentCellValue.ToString(), GeneralUtils.VAULT_STATUS_CANTEDIT_ICON, true) == 0)
                        {
                            toolTip = Resource.FailedReserveGenericMessageItemBomRowVaultStatusTooltip;

                            ItemUIObject itemUiObj = explorerObject as ItemUIObject;
                            if (itemUiObj != null)
                            {
                                // The data manager's recorded reservation failure text, when there
                                // is one, replaces the generic can't-edit message.
                                string itemReservationFailureMessage = GetItemDataMgr().GetItemReserveFailureErrorText(itemUiObj.ItemRevision.ItemRevision.EntityMasterId);
                                if (itemReservationFailureMessage != null)
                                {
                                    toolTip = string.Format(Resource.FailedReserveErrorMessageItemBomRowVaultStatusTooltip, itemReservationFailureMessage);
                                }
                            }
                        }
                        else if (string.Compare(currentCellValue.ToString(), GeneralUtils.VAULT_STATUS_UNCOMMITTEDTIP_ICON, true) == 0)
                        {
                            toolTip = Resource.IDS_ITEM_VAULT_STATUS_UNCOMMITTED;
                        }
                        else
                        {
                            toolTip = String.Empty;
                        }
                    }
                    else
                    {
                        toolTip = String.Empty;
                    }
                    break;
                }

            }
            return toolTip;
        }

        #endregion // IExplorerObjectType
        #region IExplorerObjectType

        /// <summary>
        /// Merges the definitions of every child provider currently in the full chain, reloading
        /// each one first. The result therefore follows whatever UpdateProviderUnderAssignMode last
        /// set up.
        /// </summary>
        public PropertyDefinitionDictionary LoadDefinitions ()
        {
            PropertyDefinitionDictionary propDefs = new PropertyDefinitionDictionary ();
            // notes - This dictionary is a global all inclusive definitions dynamically assigned using whatever providers are added to m_provider.
            foreach (PropertyProvider prov in m_provider.Providers)
            {
                prov.ReloadDefinitions();
                PropertyDefinitionDictionary eachPropDef = prov.Definitions;
                foreach (PropertyDefinition propdef in eachPropDef.Values)
                {
                    propDefs.Add (propdef);
                }
            }
            return propDefs;
        }
        #endregion // IExplorerObjectType
        #region Property UI

        /// <summary>
        /// Asks the server for the user-defined definitions of the BOM_ROW entity class and keeps
        /// only the non-internal ones.
        /// </summary>
        public List<PropertyDefinition> GetUserDefinedPropertyDefinitions ()
        {
            List<PropertyDefinition> userDefs = new List<PropertyDefinition> ();
            GetPropertyDefinitions request = new GetPropertyDefinitions (ConnectionManager.Instance.Connection, "BOM_ROW");
            request.FilterByUserDefinedOnly = true;
		    
            RequestRuntimeManager.Instance.RequestExecutor.Execute (request);
            foreach (PropertyDefinition propDef in request.Result.Values)
            {

                if (!propDef.IsInternal)
                {
                    userDefs.Add (propDef);
                }
            }
            return userDefs;
        }

        /// <summary>
        /// Nothing is stored per object outside the result tables built on each call, so there is
        /// nothing to clear.
        /// </summary>
        public void ClearDynamicPropertyValues (IList<IExplorerObject> explorerObjects)
        {
            // do nothing since everything is in dictionaries.
        }

        /// <summary>
        /// Returns the stored date only while a dated BOM is shown; while the tip BOM is shown,
        /// each read returns DateTime.Now. Example: with TipBomDisplayed true (the default), a date
        /// set through the picker is kept but is not returned.
        /// </summary>
        public DateTime DateOfInterest
        {
            set
            { //the date of interest, changed via picker
                m_dateOfInterest = value;
            }
            get
            {
                if (m_tipDisplayed == false)
                {
                    return m_dateOfInterest;
                }
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Starts at the time this object was created.
        /// </summary>
        DateTime m_dateOfInterest = DateTime.Now;
        /// <summary>
        /// Defaults to showing the tip BOM.
        /// </summary>
        Boolean m_tipDisplayed = true;
        public bool TipBomDisplayed
        {
            set
            { //true signifies that we want to show "tip" BOM, false to indicate we want a dated BOM
                m_tipDisplayed = value;
            }
            get
            { // true signifies that we want to show "tip" BOM, false to indicate we want a dated BOM
                return m_tipDisplayed;
            }
        }

        #endregion // Property UI

        #region IPropertyEditor

        /// <summary>
        /// Only the BOM inclusion column can be edited; every other column is read-only.
        /// </summary>
        public bool IsPropertyEditable(IExplorerObject explorerObject, PropertyDefinition propDef)
        {
            return propDef.SystemName == "ItemIncluded_BomRow";
        }

        public void InitializePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, BaseEdit editor)
        {
            // we don't have explorer object specific pick lists, so don't do anything here
        }

        /// <summary>
        /// A BOM inclusion edit is valid only on an ItemUIObject row. Edits to any other definition
        /// are always accepted.
        /// </summary>
        public Boolean ValidatePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, object editValue, ref string errorText)
        {
            if (propDef.SystemName == "ItemIncluded_BomRow")
            {
                ItemUIObject itemobject = explorerObject as ItemUIObject;
                if (itemobject != null)
                {
                    // do not do global Item Revision validation here - uncommitted edits are kept in the BomRow entities
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Leaves the edit value unchanged.
        /// </summary>
        public void UpdateDisplayValue(PropertyDefinition propDef, ref object editValue)
        {
        }

        #endregion // IPropertyEditor
    }
}
