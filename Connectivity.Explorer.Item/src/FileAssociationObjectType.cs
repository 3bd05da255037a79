/*
 * Supplies the grid columns for a list of item-associated files and the grid layout that shows
 * them. The provider answers property requests by writing one table of values per association row
 * into a shared results table, keyed by each definition's system name. Two of those columns are
 * synthetic keys it adds to the property list itself. The grid state class registers image lists
 * whose tooltips and keys are the same strings the provider writes as cell values, and its Reset
 * fixes the five columns shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.GridState;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;
using static Connectivity.Explorer.Framework.PropertyProvider;


namespace Connectivity.Explorer.Item
{
	public class FileAssociationObjectType : FileObjectTypePropertyProvider
	{
        /// <summary>
        /// Suffix that marks the two synthetic column keys, giving system names such as
        /// "ItemAssocFileType{Internal}"; these keys are matched in the property switch,
        /// InitPropertyList, GetDataTip and the grid state.
        /// </summary>
        public const string INTERNAL_KEY = "{Internal}";
        public const string PROP_ASSOC_FILE_TYPE_KEY = "ItemAssocFileType" + INTERNAL_KEY;
        public const string PROP_ASSOC_FILE_LINK_TYPE_KEY = "ItemAssocFileLinkType" + INTERNAL_KEY;

        public FileAssociationObjectType(string name)
            : base(name)
        {
        }
        
        /// <summary>
        /// Builds a fresh results table (explorer object to a table of system name to value), fills
        /// it from the request's objects and definitions, and converts it for the caller.
        /// </summary>
        public override PropertyRetrievalValues GetPropertyValues(Dictionary<FileVersion, IExplorerObject> idToExplorerObjectDict, PropertyRetrievalArguments args)
        {
            Hashtable results = new Hashtable();
            GetExplorerObjectProperties(args.RetrievalObjects, args.Definitions, results);
            return PropertyRetrievalValues.FromHashtable(results);
        }

        /// <summary>
        /// Framework entry point; routes to the private overload, which reads every value from the
        /// association itself.
        /// </summary>
        public override void GetExplorerObjectProperties(Dictionary<FileVersion, IExplorerObject> fvToExplorerObjectDict, IEnumerable explorerObjects, IEnumerable properties, Hashtable results)
        {
            GetExplorerObjectProperties(explorerObjects, properties, results);
        }

        /// <summary>
        /// For each row, reuses any per-object table already in results, so values written by other
        /// providers for that row are kept and only the requested keys here are added or
        /// overwritten. Definitions not handled by the switch get no entry.
        /// </summary>
        private void GetExplorerObjectProperties(IEnumerable explorerObjects, IEnumerable properties, Hashtable results)
        {
            foreach (IExplorerObject explorerObject in explorerObjects)
            {
                FileAssociationExplorerObject item = explorerObject as FileAssociationExplorerObject;
                Hashtable props = results[explorerObject] as Hashtable;
                if (props == null)
                {
                    props = new Hashtable();
                    results[explorerObject] = props;
                }
                foreach (Connectivity.Request.Foundation.Currency.PropertyDefinition def in properties)
                {
                    switch (def.SystemName)
                    {
                        // Association type: a type of none is shown as a composition,
                        // design-document-of as a design document, and an attachment as pinned or
                        // plain attachment depending on IsPinned; any other type leaves the cell
                        // without a value.
                        case PROP_ASSOC_FILE_TYPE_KEY:
                            {
                                if (item.FileAssociation.Type == FileAssociation.AssociationType.ASSOC_TYPE_NONE)
                                    props[def.SystemName] = Resource.AssocFileTypeComposition;
                                                                
                                else if (item.FileAssociation.Type == FileAssociation.AssociationType.ASSOC_TYPE_DESIGN_DOC_OF)
                                    props[def.SystemName] = Resource.AssocFileTypeDesignDocument;

                                else if (item.FileAssociation.Type == FileAssociation.AssociationType.ASSOC_TYPE_ATTACHMENT)
                                {
                                    if (item.FileAssociation.IsPinned)
                                        props[def.SystemName] = Resource.AssocFileTypePinned;
                                    else
                                        props[def.SystemName] = Resource.AssocFileTypeAttachment;
                                }
                                break;
                            }

                        // Link type has meaning only for composition (type none) associations,
                        // where each known link kind maps to its own text and an unknown kind to
                        // the blank text; every other association type gets the blank text.
                        case PROP_ASSOC_FILE_LINK_TYPE_KEY:
                            {
                                if (item.FileAssociation.Type == FileAssociation.AssociationType.ASSOC_TYPE_NONE)
                                {
                                    if (item.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_PRIMARY)
                                        props[def.SystemName] = Resource.AssocFileLinkTypePrimary;

                                    else if (item.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_SECONDARY)
                                        props[def.SystemName] = Resource.AssocFileLinkTypeSecondary;

                                    else if (item.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_STANDARD)
                                        props[def.SystemName] = Resource.AssocFileLinkTypeStandard;

                                    else if (item.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_PRIMARY_SUBCOMPONENT)
                                        props[def.SystemName] = Resource.AssocFileLinkTypePrimarySubcomponent;

                                    else if (item.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_SECONDARY_SUBCOMPONENT)
                                        props[def.SystemName] = Resource.AssocFileLinkTypeSecondarySubcomponent;

                                    else
                                        props[def.SystemName] = Resource.AssocFileLinkTypeBlank;

                                }
                                else
                                    props[def.SystemName] = Resource.AssocFileLinkTypeBlank;
                                break;

                            }
                        // One server lookup per row, by the association's file iteration id,
                        // because the icon depends on the file's classification, which the
                        // association alone does not hold.
                        case "EntityIcon":
                            {             
                                //get the fileversion
                                //get its entity icon.
                                Connectivity.Services.Document.File fileVersion = DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection, item.FileAssociation.FileIterationID);
                                String eSuffix = String.Empty;
                                // Configuration factory, configuration member and design
                                // substitute files get the codes "CF", "CM" and "DS", the same
                                // keys registered in the grid state's file-type image list.
                                if (fileVersion.FileVersion.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.ConfigurationFactory)
                                    eSuffix = "CF";
                                else if (fileVersion.FileVersion.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.ConfigurationMember)
                                    eSuffix = "CM";
                                else if (fileVersion.FileVersion.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.DesignSubstitute)
                                    eSuffix = "DS";
                                else
                                {
                                    // Other files use the lowercased extension including its dot,
                                    // e.g. "Bracket.IPT" gives ".ipt"; a name with no extension
                                    // such as "README" gives ".".
                                    FileInfo fi = new FileInfo(fileVersion.Name);
                                    string ext = fi.Extension;
                                    if (ext == string.Empty)
                                        ext = ".";

                                    eSuffix = ext.ToLower();
                                }
                                
                               
                                props[def.SystemName] = eSuffix;
                                break;
                            }
                        // File name and version come straight from the association, with no server
                        // call.
                        case "ClientFileName":
                            props[def.SystemName] = item.FileAssociation.FileName;
                            break;

                        case "VersionNumber":
                            props[def.SystemName] = item.FileAssociation.FileVersion;
                            break;

                      
                    }
                }
            }
        }
        
        /// <summary>
        /// The same grid state type is returned whatever the context.
        /// </summary>
        public override Type GetPersistentGridStateType(string context)
        {
            return typeof(ItemAssociatedFilesGridState);
        }

        /// <summary>
        /// Lets the base fill m_propertyList first, then appends the two synthetic string columns
        /// so their keys become definitions that the property switch answers.
        /// </summary>
        public override Connectivity.Request.Foundation.Currency.PropertyDefinitionDictionary InitPropertyList()
        {
            base.InitPropertyList();

            Connectivity.Request.Foundation.Currency.PropertyDefinition typeDef = new Connectivity.Request.Foundation.Currency.PropertyDefinition(0, null,
                PROP_ASSOC_FILE_TYPE_KEY,
                Resource.AssocFileTypeFieldName, Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.String);
            m_propertyList.Add(typeDef);

            typeDef = new Connectivity.Request.Foundation.Currency.PropertyDefinition(0, null,
               PROP_ASSOC_FILE_LINK_TYPE_KEY,
               Resource.AssocFileLinkTypeFieldName, Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.String);
            m_propertyList.Add(typeDef);


            return m_propertyList;
        }

        /// <summary>
        /// Starts from the base tip; only for the link-type column on a composition association is
        /// it replaced by the longer description of that link kind. Unknown link kinds and all
        /// other columns keep the base tip.
        /// </summary>
        public override string GetDataTip(IExplorerObject explorerObject, Connectivity.Request.Foundation.Currency.PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            string dataTip = base.GetDataTip(explorerObject, propDef, currentCellValue, strCurrentValue);
            FileAssociationExplorerObject assocExpObj = explorerObject as FileAssociationExplorerObject;
            if (propDef.SystemName == PROP_ASSOC_FILE_LINK_TYPE_KEY && assocExpObj.FileAssociation.Type == FileAssociation.AssociationType.ASSOC_TYPE_NONE)
            {
                if (assocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_PRIMARY)
                    dataTip = Resource.IDS_GENERALCONTROL_ASSOCIATEDFILE_PRIMARYFILE;
                else if (assocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_SECONDARY)
                    dataTip = Resource.IDS_GENERALCONTROL_ASSOCIATEDFILE_SECONDARYFILE;
                else if (assocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_STANDARD)
                    dataTip = Resource.IDS_GENERALCONTROL_ASSOCIATEDFILE_STANDARD;
                else if (assocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_PRIMARY_SUBCOMPONENT)
                    dataTip = Resource.IDS_GENERALCONTROL_ASSOCIATEDFILE_PRIMARYSUBCOMPFILE;
                else if (assocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.ITEM_FILE_LNK_TYPE_SECONDARY_SUBCOMPONENT)
                    dataTip = Resource.IDS_GENERALCONTROL_ASSOCIATEDFILE_SECONDARYSUBCOMPFILE;
            }


            return dataTip;
        }
    }



    /// <summary>
    /// Grid layout for associated files: two fixed-width icon columns for association type and link
    /// type, a file-type icon column, then file name and version.
    /// </summary>
    public class ItemAssociatedFilesGridState : BaseGridState
	{
       
        public ItemAssociatedFilesGridState()
        {
            string compositionToolTip = Resource.AssocFileTypeComposition;
            string designDocToolTip = Resource.AssocFileTypeDesignDocument;
            string pinnedToolTip = Resource.AssocFileTypePinned;
            string attachmentToolTip = Resource.AssocFileTypeAttachment;

            string primaryToolTip = Resource.AssocFileLinkTypePrimary;
            string secondaryToolTip = Resource.AssocFileLinkTypeSecondary;
            string standardToolTip = Resource.AssocFileLinkTypeStandard;
            string primarySubcomponentToolTip = Resource.AssocFileLinkTypePrimarySubcomponent;
            string secondarySubcomponentToolTip = Resource.AssocFileLinkTypeSecondarySubcomponent;
            string blankToolTip = Resource.AssocFileLinkTypeBlank;

            // Association-type icon column: fixed width, and it cannot be grouped, filtered,
            // sorted or moved. Each image's tooltip is the same resource string the provider
            // writes as the cell value; composition and design document share the linked icon.
            ColumnMetaData data = new ColumnMetaData();
            data.FixedWidth = ICON_COLUMN_WIDTH;
            data.CanBeGrouped = false;
            data.CanBeFiltered = false;
            data.CanBeSorted = false;
            data.CanBeMoved = false;
            data.ExplorerImageList = new ExplorerImageList();
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Linked);
            }), compositionToolTip);
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Linked);
            }), designDocToolTip);
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.PinToList);
            }), pinnedToolTip);
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.AttachFile);
            }), attachmentToolTip);
            ColumnSetupInfo.Add(FileAssociationObjectType.PROP_ASSOC_FILE_TYPE_KEY, data);

            // Link-type icon column with the same fixed settings; six images cover the five link
            // kinds plus the blank text, with the standard kind drawn using the primary-orphan
            // image.
            data = new ColumnMetaData();
            data.FixedWidth = ICON_COLUMN_WIDTH;
            data.CanBeGrouped = false;
            data.CanBeFiltered = false;
            data.CanBeSorted = false;
            data.CanBeMoved = false;
            data.ExplorerImageList = new ExplorerImageList();
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Primary);
            }), primaryToolTip);
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Secondary);
            }), secondaryToolTip);
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.PrimaryOrphan);
            }), standardToolTip);
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.PrimarySubcomponent);
            }), primarySubcomponentToolTip);
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.SecondarySubcomponent);
            }), secondarySubcomponentToolTip);
            data.ExplorerImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.NoLinkType);               
            }), blankToolTip);
            ColumnSetupInfo.Add(FileAssociationObjectType.PROP_ASSOC_FILE_LINK_TYPE_KEY, data);

            
            // File-type column, which unlike the icon columns can be grouped and filtered; its
            // image list is keyed by the "CF", "CM" and "DS" codes the provider emits for
            // classified files.
            data = new ColumnMetaData();
            data.FixedWidth = 20;
            data.CanBeGrouped = true;
            data.CanBeFiltered = true;
            
            FileTypeImageList fileTypeImageList = new FileTypeImageList();
            fileTypeImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.FileTypeATTACHMENT);
            }), "CF");

            fileTypeImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.FileTypeCOMPONENTS);
            }), "CM");

            fileTypeImageList.AddImage(new Func<Image>(delegate()
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.FileTypeOTHER);
            }), "DS");

            data.ExplorerImageList = fileTypeImageList;

            // Replaces an existing "EntityIcon" entry instead of adding a second one with the same
            // key.
            if(!ColumnSetupInfo.ContainsKey("EntityIcon"))
                ColumnSetupInfo.Add("EntityIcon", data);
            else
                ColumnSetupInfo["EntityIcon"] = data;
        }

        /// <summary>
        /// Discards whatever columns the base reset set up and lists the five in display order;
        /// SetDefaultColumnProperties runs last so it sees this final column set.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            this.Columns.Clear();

            this.Columns.Add(FileAssociationObjectType.PROP_ASSOC_FILE_TYPE_KEY);
            this.Columns.Add(FileAssociationObjectType.PROP_ASSOC_FILE_LINK_TYPE_KEY);
            
            this.Columns.Add("EntityIcon");
            this.Columns.Add("ClientFileName");
            this.Columns.Add("VersionNumber");

            SetDefaultColumnProperties();
        }
    }
}
