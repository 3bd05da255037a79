/*
 * Shows the records linked to a change order as grid rows, where each record stands for either an
 * item or a file, and draws their property values from three sub-providers: items, item-related
 * UDP and files. The PropertyProvider getter must run first. It builds the sub-providers and, for
 * each one, a map from the two internal keys (attachments and title) to that provider's own
 * definition names. It also pushes that map into the static column tables of the nested grid
 * state. GetPropertyValues fetches values for the underlying item revisions and file versions,
 * copies mapped values onto the internal keys, then moves every value onto the matching record by
 * iteration or version id. Header images, data tips and cell styles are handed to whichever
 * sub-provider or provider cache matches the record's kind.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

using COMGR = Connectivity.Services.ChangeOrder.COServices;
using System.ComponentModel;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Common;
using Connectivity.Application.VaultBase;
using ACW = Connectivity.Request.Foundation.Requests.AssociationProperties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Item;
using System.Drawing;
using System.Linq;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Object type for ICOAssociatedRecord that serves as its own definition provider, value
    /// provider and property editor.
    /// </summary>
    class COAssociatedRecordObjectType : IExplorerObjectType, PropertyProvider.IPropertyValueProvider, PropertyProvider.IPropertyDefinitionProvider, IPropertyEditor
    {
        /// <summary>
        /// Grid layout for association-record lists. Each instance builds its column metadata from
        /// an icon column plus two static tables shared by all instances, so anything registered
        /// through AddStockMetaData or AddIntoMappedKeys after construction only reaches grid
        /// states created later.
        /// </summary>
        public class COAssociatedRecordGridState : GridState
        {
            /// <summary>
            /// Column metadata registered by key through AddStockMetaData; the constructor copies
            /// each entry into every new grid state's ColumnSetupInfo.
            /// </summary>
            static Dictionary<object, GridState.ColumnMetaData> m_stockMetaData = new Dictionary<object, GridState.ColumnMetaData>();
            /// <summary>
            /// Keyed by a sub-provider's definition name, valued by the internal column key it
            /// feeds, e.g. "Title(Item,CO)" -&gt; "COAssociatedTitle{Internal}"; AddIntoMappedKeys
            /// does the inversion. Lets metadata registered under a provider's name also apply to
            /// the internal column.
            /// </summary>
            static Dictionary<string,string> m_remappedTargetKeyToSourceKey = new Dictionary<string, string>();

            public COAssociatedRecordGridState()
            {
                GridState.ColumnMetaData iconMetaData = new GridState.ColumnMetaData();

                // Icon column: fixed width of 20, no caption, no grouping or filtering, with the
                // document image in its header.
                iconMetaData.FixedWidth = 20;
                iconMetaData.Caption = null;
                iconMetaData.CanBeGrouped = false;
                iconMetaData.CanBeFiltered = false;
                iconMetaData.HeaderImageInfo = FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.Document);

                // Create and intialize image list as all searchable types.
                iconMetaData.ExplorerImageList = new FileTypeImageList();
                // One image per explorer type that has a search provider, tagged with the type
                // name so a row's icon can be picked by type; AnyObjectType is left out, and a
                // type with no default image gets the generic document image.
                foreach (IExplorerObjectType type in ExplorerApp.Application.ExplorerTypeManager)
                {
                    if (!(type is AnyObjectType) && type.SearchProvider != null)
                    {
                        iconMetaData.ExplorerImageList.AddImage((type.DefaultImageInfo != null) ? type.DefaultImageInfo.Image : FrameworkImages.GetImage(FrameworkImages.ImageIds16.Document), type.Typename);
                    }
                }

                this.ColumnSetupInfo.Add("EntityIcon", iconMetaData);

                // Merges the stock metadata; a key that ColumnSetupInfo already holds, such as
                // EntityIcon, keeps its existing metadata.
                System.Collections.IDictionaryEnumerator iter = m_stockMetaData.GetEnumerator();
                while(iter.MoveNext())
                {
                    if (!this.ColumnSetupInfo.ContainsKey(iter.Key))
                    {
                        this.ColumnSetupInfo.Add(iter.Key, iter.Value);
                    }

                    // When this stock key is a remapped provider name, the internal column it
                    // feeds also gets the metadata: added outright if that column has none,
                    // otherwise only that column's image list gains the stock list's default image
                    // and tagged images. A mapping onto EntityIcon is skipped, which leaves the
                    // searchable-type image list untouched.
                    if (m_remappedTargetKeyToSourceKey.ContainsKey(iter.Key.ToString()))
                    {
                        string sourceKey = m_remappedTargetKeyToSourceKey[iter.Key.ToString()];
                        if (sourceKey == "EntityIcon")
                        {
                            continue;
                        }
                        if (!this.ColumnSetupInfo.ContainsKey(sourceKey))
                        {
                            this.ColumnSetupInfo.Add(m_remappedTargetKeyToSourceKey[iter.Key.ToString()], iter.Value);
                        }
                        else
                        {
                            GridState.ColumnMetaData sourceFieldMetaData = iter.Value as GridState.ColumnMetaData;
                            if (sourceFieldMetaData != null)
                            {
                                GridState.ColumnMetaData destFieldMetaData = this.ColumnSetupInfo[sourceKey] as GridState.ColumnMetaData;
                                if (destFieldMetaData != null && destFieldMetaData.ExplorerImageList != null)
                                {
                                    if (sourceFieldMetaData.ExplorerImageList != null)
                                    {
                                        if (sourceFieldMetaData.ExplorerImageList.DefaultImage != null)
                                        {
                                            destFieldMetaData.ExplorerImageList.DefaultImage = sourceFieldMetaData.ExplorerImageList.DefaultImage;
                                        }

                                        // Images without a tag are not copied.
                                        for (int i = 0; i < sourceFieldMetaData.ExplorerImageList.Images.Count; ++i)
                                        {
                                            string sourceImageTag = sourceFieldMetaData.ExplorerImageList.GetTag(i);
                                            if (sourceImageTag != null)
                                            {
                                                destFieldMetaData.ExplorerImageList.AddImage(sourceFieldMetaData.ExplorerImageList.Images[i], sourceImageTag);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Restores the default column order: status, icon, name, status modifier, revision,
            /// state, the internal title column, category glyph, compliance, the internal
            /// attachments column, then one column per change order item property definition in the
            /// order returned. The definitions are fetched before base.Reset, so a failing fetch
            /// leaves the existing columns as they were.
            /// </summary>
            public override void Reset()
            {
                IList<PropertyDefinition> defs = COMGR.Instance.GetChangeOrderItemPropertyDefinitions(ConnectionManager.Instance.Connection);

                base.Reset();
                this.Columns.Clear();
                this.Columns.Add("File!VaultStatus");
                this.Columns.Add("EntityIcon");
                this.Columns.Add("Name");
                this.Columns.Add("File!VaultStatusModifier");
                this.Columns.Add("Revision");
                this.Columns.Add("State(Ver)");
                this.Columns.Add(COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_TITLE_KEY);
                this.Columns.Add("CategoryGlyph(Ver)");
                this.Columns.Add("Compliance");
                this.Columns.Add(COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_ATTACHMENTS_KEY);
                foreach (PropertyDefinition def in defs)
                {
                    this.Columns.Add(def.SystemName);
                }
            }

            /// <summary>
            /// Adds or replaces metadata for a key; a null key or null metadata is ignored. Only
            /// grid states constructed afterwards see it.
            /// </summary>
            public static void AddStockMetaData(object key, GridState.ColumnMetaData metaData)
            {
                if (key == null || metaData == null)
                {
                    return;
                }
                m_stockMetaData[key] = metaData;
            }

            /// <summary>
            /// Stores each entry of an internal key -&gt; provider name map inverted, so the
            /// provider name points back at its internal key. Example:
            /// {"COAssociatedAttachments{Internal}": "NumManualAttachments"} adds
            /// "NumManualAttachments" -&gt; "COAssociatedAttachments{Internal}". If two internal
            /// keys map to one provider name, the later one wins; null is ignored.
            /// </summary>
            public static void AddIntoMappedKeys(Dictionary<string, string> remappedKeys)
            {
                if (remappedKeys == null)
                {
                    return;
                }

                foreach(string sourceKey in remappedKeys.Keys)
                {
                    m_remappedTargetKeyToSourceKey[remappedKeys[sourceKey]] = sourceKey;
                }
            }
        }

        /// <summary>
        /// Marks the two keys this type defines itself, keeping them apart from the definition
        /// names used by sub-providers.
        /// </summary>
        private const string INTERNAL_KEY_SUFFIX = "{Internal}";
        private const string COASSOCIATED_PROPERTY_ATTACHMENTS_KEY = "COAssociatedAttachments" + INTERNAL_KEY_SUFFIX;
        private const string COASSOCIATED_PROPERTY_TITLE_KEY = "COAssociatedTitle" + INTERNAL_KEY_SUFFIX;

        /// <summary>
        /// Top-level provider: this type supplies its definitions and values, and its Providers
        /// list holds the item, item-related UDP and file providers in that order. Built lazily in
        /// the PropertyProvider getter; members that read it or the fields below assume that getter
        /// has already run.
        /// </summary>
        private MultiPropertyProvider m_propertyProvider = null;
        private ItemObjectType m_itemObjectType;
        private FileObjectTypePropertyProvider m_filePropertyProvider;
        private ItemRelatedUDPObjectType m_itemReplatedUDPType;
        /// <summary>
        /// Per sub-provider ObjectType, internal key -&gt; that provider's own definition name.
        /// Only the item and file providers get entries.
        /// </summary>
        private Dictionary<Type, Dictionary<string, string>> m_objTypeToProDefNameMap;
        /// <summary>
        /// Item and UDP providers only, without the file provider; exposed through
        /// AssociatedItemsPropProvider.
        /// </summary>
        private MultiPropertyProvider m_associatedItemPropertyProvider = null;
        /// <summary>
        /// The internal keys that GetRemappedKeys tries to redirect to provider definitions.
        /// </summary>
        private string[] m_mappedKeys = new string[] {  COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_ATTACHMENTS_KEY, 
                                                        COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_TITLE_KEY
                                                     };

        public COAssociatedRecordObjectType()
        { }

        public override Type Type
        {
            get { return typeof(ICOAssociatedRecord); }
        }

        /// <summary>
        /// Creates the provider once and adds the two internal definitions to it; the sub-providers
        /// and key maps are built separately below.
        /// </summary>
        public PropertyProvider PropertyProvider
        {
            get
            {
                if (m_propertyProvider == null)
                {
                    m_propertyProvider = new MultiPropertyProvider(this.Type);
                    m_propertyProvider.DefinitionProvider = this;
                    m_propertyProvider.ValueProvider = this;
                    m_propertyProvider.SearchProvider = null;
                    m_propertyProvider.Name = this.Name;

                    AddCustomProperty(m_propertyProvider.Definitions, COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_ATTACHMENTS_KEY, Resource.COAssociatedPropertyCaption_Attachments, PropertyDefinition.EDataType.Yes_No);
                    AddCustomProperty(m_propertyProvider.Definitions, COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_TITLE_KEY, Resource.COAssociatedPropertyCaption_Title, PropertyDefinition.EDataType.String);
                }

                // Runs on first use and again whenever the Providers list has been emptied; each
                // run replaces the sub-provider objects, the item-only provider and the key map,
                // and registers the mappings with the grid state again, which overwrites the same
                // entries.
                if (m_propertyProvider.Providers.Count == 0)
                {
                    m_itemObjectType = new ItemObjectType();
                    m_itemReplatedUDPType = new ItemRelatedUDPObjectType();

                    m_filePropertyProvider = new FileObjectTypePropertyProvider(FileObjectType.FileObjectTypeName);

                    m_propertyProvider.Providers.Add(m_itemObjectType.PropertyProvider);
                    m_propertyProvider.Providers.Add(m_itemReplatedUDPType.PropertyProvider);
                    m_propertyProvider.Providers.Add(m_filePropertyProvider);

                    m_associatedItemPropertyProvider = new MultiPropertyProvider(this.Type);
                    m_associatedItemPropertyProvider.Providers.Add(m_itemObjectType.PropertyProvider);
                    m_associatedItemPropertyProvider.Providers.Add(m_itemReplatedUDPType.PropertyProvider);

                    // For items, attachments come from "NumManualAttachments" and title from
                    // "Title(Item,CO)"; for files, from "Entity!HasAttachments" and "Title". Both
                    // attachment sources feed the single Yes_No internal column.
                    m_objTypeToProDefNameMap = new Dictionary<Type, Dictionary<string, string>>();
                    Dictionary<string, string> propIDToDefIDMap = new Dictionary<string, string>();
                    propIDToDefIDMap[COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_ATTACHMENTS_KEY] = "NumManualAttachments";
                    propIDToDefIDMap[COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_TITLE_KEY] = "Title(Item,CO)";
                    m_objTypeToProDefNameMap[m_itemObjectType.PropertyProvider.ObjectType] = propIDToDefIDMap;

                    propIDToDefIDMap = new Dictionary<string, string>();
                    propIDToDefIDMap[COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_ATTACHMENTS_KEY] = "Entity!HasAttachments";
                    propIDToDefIDMap[COAssociatedRecordObjectType.COASSOCIATED_PROPERTY_TITLE_KEY] = "Title";
                    m_objTypeToProDefNameMap[m_filePropertyProvider.ObjectType] = propIDToDefIDMap;

                    // Gives the grid state the same mappings, so stock column metadata registered
                    // under these provider names also reaches the internal columns.
                    COAssociatedRecordGridState.AddIntoMappedKeys(m_objTypeToProDefNameMap[m_itemObjectType.PropertyProvider.ObjectType]);
                    COAssociatedRecordGridState.AddIntoMappedKeys(m_objTypeToProDefNameMap[m_filePropertyProvider.ObjectType]);
                }
                return m_propertyProvider;
            }
        }

        /// <summary>
        /// Null until the PropertyProvider getter has run.
        /// </summary>
        public MultiPropertyProvider AssociatedItemsPropProvider
        {
            get
            {
                return m_associatedItemPropertyProvider;
            }
        }

        /// <summary>
        /// Null until the PropertyProvider getter has run.
        /// </summary>
        public PropertyProvider AssociatedFilesPropertyProvider
        {
            get
            {
                return m_filePropertyProvider;
            }
        }

        /// <summary>
        /// Returns the provider definition name behind an internal key for one provider object
        /// type; e.g. the file provider's type with "COAssociatedTitle{Internal}" gives "Title".
        /// Returns an empty string for a null type, an empty key, or a type or key with no mapping.
        /// The map is created in the PropertyProvider getter, so that getter must run first.
        /// </summary>
        public string GetMappedSourcePropertyDefKey(Type propProviderObjectType, string key)
        {
            if (propProviderObjectType == null || string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            if (!m_objTypeToProDefNameMap.ContainsKey(propProviderObjectType))
            {
                return string.Empty;
            }

            Dictionary<string, string> currentMap = m_objTypeToProDefNameMap[propProviderObjectType];
            if (!currentMap.ContainsKey(key))
            {
                return string.Empty;
            }

            return currentMap[key];
        }

        /// <summary>
        /// Creates a definition with id 0 and the given key, caption and data type; these
        /// definitions get their values only through the remapping in GetPropertyValues.
        /// </summary>
        private static void AddCustomProperty(PropertyDefinitionDictionary defs, string key, string propertyCaption, PropertyDefinition.EDataType dataType)
        {
            PropertyDefinition def = new PropertyDefinition(0, null, key, propertyCaption, dataType);

            defs.Add(def);
        }

        #region IPropertyValueProvider members

        /// <summary>
        /// The internal attachments column shows the tools image and the vault status column the
        /// checked-in image. For any other definition, each sub-provider that defines its name is
        /// asked in list order, stopping at the first non-null image. Returns null when none
        /// supplies one.
        /// </summary>
        public System.Drawing.Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            Image headerImage = null;

            if (propDef.SystemName == COASSOCIATED_PROPERTY_ATTACHMENTS_KEY)
            {
                headerImage = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Tools);
            }
            else if (propDef.SystemName == "File!VaultStatus")
            {
                headerImage = DocumentImages.GetImage(DocumentImages.ImageIds16.VaultStatus_CheckedIn);
            }

            if (headerImage == null)
            {
                //Try through a property provider that holds this property.
                //this will mostly be for ItemRelatedUDPObjectType
                foreach (PropertyProvider provider in m_propertyProvider.Providers)
                {
                    if (provider.Definitions.ContainsKey(propDef.SystemName))
                    {
                        headerImage = provider.ValueProvider.GetPropertyHeaderImage(propDef);
                        if (headerImage != null)
                        {
                            break;
                        }
                    }
                }
            }

            return headerImage;
        }

        /// <summary>
        /// Passes through to the provider cache for the record's underlying item revision or file
        /// type; other objects leave the appearance unchanged.
        /// </summary>
        public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, DevExpress.Utils.AppearanceObject appearance)
        {
            PropertyProvider provider = GetPropertyProvider(explorerObject);
            if (provider != null && provider.ValueProvider != null)
            { 
                provider.ValueProvider.ModifyCellStyle(explorerObject, propDef, cellValue, appearance);
            }
        }

        /// <summary>
        /// Same grid state type for every context.
        /// </summary>
        public Type GetPersistentGridStateType(string context)
        {
            return typeof(COAssociatedRecordGridState);
        }


        /// <summary>
        /// Background retrieval. Object-typed definitions go unchanged to every sub-provider's own
        /// background retrieval, which reports through the same worker and skips remapping and
        /// moving values onto records. All other definitions are resolved synchronously by the
        /// overload below and reported as one progress update at 100. Example: with Name plus one
        /// Object-typed definition requested, Name passes through the overload, while the
        /// Object-typed one is sent to all three sub-providers.
        /// </summary>
        public void GetPropertyValues(BackgroundWorker worker, PropertyProvider.PropertyRetrievalArguments args)
        {
            PropertyDefinitionDictionary providerSpecificDefs = new PropertyDefinitionDictionary();
            PropertyDefinitionDictionary commonDefs = new PropertyDefinitionDictionary();
            foreach (PropertyDefinition propDef in args.Definitions)
            {
                if (propDef.DataType == PropertyDefinition.EDataType.Object)
                {
                    providerSpecificDefs.Add(propDef);
                    continue;
                }

                commonDefs.Add(propDef);
            }

            if(commonDefs.Count > 0)
            {
                //for now we get values from sub-providers in a different manner,
                // since we want to handle certain properties on our own.
                PropertyProvider.PropertyRetrievalArguments moreArgs =
                                                new PropertyProvider.PropertyRetrievalArguments(args.RetrievalObjects, commonDefs.Values);
                PropertyProvider.PropertyRetrievalIncrementalResults configuredResults =
                                        new PropertyProvider.PropertyRetrievalIncrementalResults(GetPropertyValues(moreArgs),
                                                                                                    commonDefs.Values);
                worker.ReportProgress(100, configuredResults);
            }

            if(providerSpecificDefs.Count > 0)
            {
                foreach (PropertyProvider provider in m_propertyProvider.Providers)
                {
                    PropertyProvider.PropertyRetrievalArguments providerArgs = 
                                    new PropertyProvider.PropertyRetrievalArguments(args.RetrievalObjects, providerSpecificDefs.Values);
                    provider.ValueProvider.GetPropertyValues(worker, providerArgs);
                }
            }
        }

        /// <summary>
        /// For one sub-provider, returns internal key -&gt; provider name for each requested
        /// internal key that provider can serve. Each match also adds that provider definition to
        /// propDefs if it is not already there, so the caller fetches it. Example: with the item
        /// map and a request holding the title key, the result is {title key: "Title(Item,CO)"} and
        /// that definition is added. A key is skipped if it is not requested, not mapped, mapped to
        /// itself, or mapped to a name this type's definitions lack.
        /// </summary>
        private Dictionary<string,string> GetRemappedKeys(
                                            ICollection<PropertyDefinition> propDefs,
                                            Dictionary<string, string> remappedCOKeys)
        {
            Dictionary<string, string> comapPropRemap = new Dictionary<string, string>();

            foreach (string key in m_mappedKeys)
            {
                PropertyDefinition myCOKeyDef = this.PropertyProvider.Definitions[key];
                if (myCOKeyDef != null && propDefs.Contains(myCOKeyDef) && remappedCOKeys.ContainsKey(key))
                {
                    string sourceKey = remappedCOKeys[key];
                    if (!string.IsNullOrEmpty(sourceKey) && sourceKey != key)
                    {
                        PropertyDefinition origDef = this.PropertyProvider.Definitions[sourceKey];
                        if (origDef == null)
                        {
                            continue;
                        }
                        comapPropRemap[key] = sourceKey;
                        if (!propDefs.Contains(origDef))
                        {
                            propDefs.Add(origDef);
                        }
                    }
                }
            }
            return comapPropRemap;
        }

        public PropertyProvider.PropertyRetrievalValues GetPropertyValues(PropertyProvider.PropertyRetrievalArguments args)
        {
            try
            {
                // Record lookup by RecordIterationId, used at the end to move values from
                // underlying item revisions and file versions onto records. Objects that are not
                // records are left out, and if two records share an id only the later one receives
                // values.
                Dictionary<long, IExplorerObject> retrievalObjectMap = new Dictionary<long, IExplorerObject>();
                List<long> caoIds = new List<long>();
                foreach (IExplorerObject obj in args.RetrievalObjects)
                {
                    ICOAssociatedRecord caoRecord = obj as ICOAssociatedRecord;

                    if (caoRecord != null)
                    {
                        retrievalObjectMap[caoRecord.RecordIterationId] = obj;
                        caoIds.Add(caoRecord.ChangeOrderID);
                    }
                }
                // Tells the UDP type which change orders this call covers; the finally block
                // clears them again, also when retrieval throws.
                m_itemReplatedUDPType.AddChangeOrderIds(caoIds);

                // Association property definitions are fetched again on every call; they are
                // withheld from each provider whose ObjectType is not ItemRelatedUDPObjectType.
                var assocRequest = new ACW.GetAssociationPropertyDefinitions(ConnectionManager.Instance.Connection);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(assocRequest);
                List<PropertyDefinition> autoAssocProps = assocRequest.Result;

                PropertyProvider.PropertyRetrievalValues consolidatedValues = new PropertyProvider.PropertyRetrievalValues();
                //Get all the properties values from all of our providers
                foreach (PropertyProvider provider in m_propertyProvider.Providers)
                {

                    // Each provider gets its own copy of the requested definitions, since
                    // remapping adds and removes entries.
                    ICollection<PropertyDefinition> propDefs = new List<PropertyDefinition>(args.Definitions);
                    Dictionary<string, string> remappedTargetKeyToSourceKey = new Dictionary<string, string>();
                    if (provider.ObjectType == typeof(ItemRevisionExplorerObject) || 
                            provider.ObjectType == typeof(FileExplorerObject))
                    {
                        remappedTargetKeyToSourceKey = GetRemappedKeys(propDefs, m_objTypeToProDefNameMap[provider.ObjectType]);
                    }

                    // A provider that throws is skipped without notice and adds no values; the
                    // loop goes on with the next provider.
                    try
                    {
                        // Internal definitions are taken out before calling the provider; their
                        // values are copied from the provider-named values afterwards.
                        if (remappedTargetKeyToSourceKey.Count > 0)
                        {
                            foreach (string key in remappedTargetKeyToSourceKey.Keys)
                            {
                                PropertyDefinition myCOKeyDef = this.PropertyProvider.Definitions[key];
                                if (myCOKeyDef != null && propDefs.Contains(myCOKeyDef))
                                {
                                    propDefs.Remove(myCOKeyDef);
                                }
                            }
                        }

                        if (provider.ObjectType != typeof(ItemRelatedUDPObjectType))
                        {
                            foreach (PropertyDefinition def in autoAssocProps)
                            {
                                propDefs.Remove(def);
                            }
                        }

                        PropertyProvider.PropertyRetrievalArguments moreArgs =
                                                    new PropertyProvider.PropertyRetrievalArguments(args.RetrievalObjects, propDefs);
                        PropertyProvider.PropertyRetrievalValues consumableValues =
                                                                provider.ValueProvider.GetPropertyValues(moreArgs);

                        // Copies each fetched provider value onto its internal key for the same
                        // object; e.g. an item's "NumManualAttachments" value is also stored under
                        // the attachments key. Objects lacking the provider value get nothing
                        // under the internal key.
                        if (remappedTargetKeyToSourceKey.Count > 0 &&
                            consumableValues.ExplorerObjects.Count() > 0)
                        {
                            foreach (string key in remappedTargetKeyToSourceKey.Keys)
                            {
                                foreach (IExplorerObject obj in consumableValues.ExplorerObjects)
                                {
                                    ICollection<string> keys = consumableValues.GetValueKeys(obj);
                                    if (keys.Contains(remappedTargetKeyToSourceKey[key]))
                                    {
                                        consumableValues.SetValue(obj, key, consumableValues.GetValue(obj, remappedTargetKeyToSourceKey[key]));
                                    }
                                }
                            }
                        }

                        consolidatedValues.Merge(consumableValues);
                    }
                    catch
                    {
                    }
                }

                // Moves the merged values from underlying objects onto records. Item revisions are
                // matched by IterationID and file versions by VersionId against RecordIterationId,
                // and other object types or unmatched ids are dropped. Example: an item revision
                // with IterationID 42 hands all its values to the record whose RecordIterationId
                // is 42.
                PropertyProvider.PropertyRetrievalValues mappedValues = new PropertyProvider.PropertyRetrievalValues();
                foreach (IExplorerObject exObj in consolidatedValues.ExplorerObjects)
                {
                    long entId = -1;

                    if (exObj is ItemRevisionExplorerObject)
                        entId = ((ItemRevisionExplorerObject)exObj).ItemRevision.IterationID;
                    else if (exObj is FileVersionExplorerObject)
                        entId = ((FileVersionExplorerObject)exObj).FileVersion.VersionId; 
                    else
                        continue;

                    if (retrievalObjectMap.ContainsKey(entId))
                    {
                        IExplorerObject mappedExObj = retrievalObjectMap[entId];
                        if (mappedExObj != null)
                        {
                            ICollection<string> valueKeys = consolidatedValues.GetValueKeys(exObj);

                            foreach (string key in valueKeys)
                            {
                                mappedValues.SetValue(mappedExObj, key, consolidatedValues.GetValue(exObj, key));
                            }
                        }
                    }                  
                }

                // Only values moved onto records are returned.
                return mappedValues;
            }
            finally
            {
                m_itemReplatedUDPType.ClearChangeOrderIds();
            }
        }
        #endregion

        #region IPropertyEditor members

        /// <summary>
        /// This type is its own editor; assigning a different editor has no effect.
        /// </summary>
        public IPropertyEditor PropertyEditor
        {
            get
            {
                return this;
            }
            set
            {
            }
        }
        #endregion

        #region PropertyDefinitionProvider Members

        public string Name
        {
            get { return Resource.COAssociatedRecordProviderName; }
        }
        /// <summary>
        /// Reloads every sub-provider's definitions and returns their union by SystemName. When
        /// names collide, the first provider in list order (item, UDP, file) wins. Needs the
        /// PropertyProvider getter to have run.
        /// </summary>
        public PropertyDefinitionDictionary LoadDefinitions()
        {
            PropertyDefinitionDictionary preLoadedDefs = new PropertyDefinitionDictionary();

            foreach (PropertyProvider provider in m_propertyProvider.Providers)
            {
                provider.ReloadDefinitions();

                PropertyDefinitionDictionary localDefs = provider.Definitions;
                foreach (PropertyDefinition localDef in localDefs.Values)
                {
                    if (!preLoadedDefs.ContainsKey(localDef.SystemName))
                    {
                        preLoadedDefs.Add(localDef);
                    }
                }
            }

            return preLoadedDefs;
        }
        #endregion

        #region ExplorerObjectType Members

        /// <summary>
        /// Null means the cell keeps its normal text.
        /// </summary>
        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return null;
        }

        /// <summary>
        /// Finds the sub-provider whose ObjectType matches the provider cache for the record's kind
        /// and lets it produce the tip. An internal key that provider lacks is first translated
        /// through the map; e.g. the title key on a file record becomes "Title". Returns null for
        /// other objects, or when no matching provider defines the name.
        /// </summary>
        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            PropertyProvider provider = GetPropertyProvider(explorerObject);
            if (provider == null)
            {
                return null;
            }
            foreach (PropertyProvider pp in m_propertyProvider.Providers)
            {
                if (pp.ObjectType != provider.ObjectType)
                {
                    continue;
                }
                string key = propDef.SystemName;
                if (!pp.Definitions.ContainsKey(key))
                {
                    if (m_objTypeToProDefNameMap[provider.ObjectType].ContainsKey(key))
                    {
                        key = m_objTypeToProDefNameMap[provider.ObjectType][key];
                    }
                }

                if (pp.Definitions.ContainsKey(key))
                {
                    propDef = pp.Definitions[key];
                    return pp.ValueProvider.GetDataTip(explorerObject, propDef, currentCellValue, strCurrentValue);
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the global provider cache by record kind: item records get the item revision cache
        /// and file records the file cache; any other object, whether a record or not, gets null.
        /// </summary>
        private PropertyProvider GetPropertyProvider (IExplorerObject explorerObject)
        {
            if (!(explorerObject is ICOAssociatedRecord))
            {
                return null;
            }

            PropertyProvider provider = null;            
            if (explorerObject is COAssociatedRecordItem)
            {
                provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));                
            }
            else if (explorerObject is COAssociatedRecordFile)
            {
                provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(FileExplorerObject));                
            }
            return provider;
        }

        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
        }

        #endregion

        #region IPropertyEditor Members
        /// <summary>
        /// Every property counts as editable and every edit as valid; the other editor members do
        /// nothing.
        /// </summary>
        public bool IsPropertyEditable(IExplorerObject explorerObject, PropertyDefinition propDef)
        {
            return true;
        }

        public void InitializePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, BaseEdit editor)
        {
            return;
        }

        public bool ValidatePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, object editValue, ref string errorText)
        {
            return true;
        }

        public void UpdateDisplayValue(PropertyDefinition propDef, ref object editValue)
        {
            return;
        }
        #endregion
    }
}
