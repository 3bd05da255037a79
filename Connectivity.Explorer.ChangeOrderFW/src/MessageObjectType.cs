/*
 * Provides the grid columns and cell values for change order comment messages. Column definitions
 * come from a property definition request plus one extra attachment icon column. During retrieval,
 * messages flagged IsNewMessage take their values from the in-memory message fields. The other
 * messages have their non-internal properties fetched from the change order service by message ID.
 * For both kinds, the attachment column is computed locally from the attachment count. The value
 * written there is a resource string that the MessageState image list maps to an icon.
 * MessageState also sets the icon column's layout and the default visible columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.PropertyProvider;
using ServiceRequests = Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Common;
using Connectivity.Explorer.ChangeOrderObjects.Forum;
using Connectivity.Services.ChangeOrder;
using Connectivity.Common;


namespace Connectivity.Explorer.ChangeOrderFW
{
    public class MessageObjectType : IExplorerObjectType, IPropertyDefinitionProvider, IPropertyValueProvider
    {
        /// <summary>
        /// Suffix appended to keys of columns that are computed locally rather than read from the
        /// server.
        /// </summary>
        public const string INTERNAL_KEY = "{Internal}";

        public const long PROP_CO_COMMENTS_ATTACHMENTICON_ID = -299992;
        /// <summary>
        /// Evaluates to "AttachmentIcon{Internal}"; the header image, retrieval, data tip and
        /// MessageState column setup all compare against this same key.
        /// </summary>
        public const string PROP_CO_COMMENTS_ATTACHMENTICON_KEY = "AttachmentIcon" + INTERNAL_KEY;
        /// <summary>
        /// System names of message properties; for new messages these are matched one by one to
        /// message fields, and most of them form the default column set in MessageState.
        /// </summary>
        public const string PROP_CO_COMMENTS_CREATE_KEY = "ForumMessageCreateDate";
        public const string PROP_CO_COMMENTS_CREATEBY_KEY = "CreateUserName";
        public const string PROP_CO_COMMENTS_MESSAGE_KEY = "ForumMessageText";
        public const string PROP_CO_COMMENTS_SUBJECT_KEY = "ForumMessageSubject";
        public const string PROP_CO_COMMENTS_STATE_KEY = "State";

        /// <summary>
        /// Display name given to the attachment column when LoadDefinitions builds it.
        /// </summary>
        public string PROP_CO_COMMENTS_ATTACHMENTICON_NAME = Resource.IDS_COMMENTS_ATTACHMENTICON_NAME;

        public MessageObjectType() 
        {
        }


        /// <summary>
        /// Rows handled by this type are MessageExplorerObject instances.
        /// </summary>
        public override Type Type => typeof(MessageExplorerObject);

        /// <summary>
        /// Only the attachment column gets a header image; every other column gets null.
        /// </summary>
        public Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            Image img = null;
            if (propDef.SystemName == PROP_CO_COMMENTS_ATTACHMENTICON_KEY)
            {
                img = FrameworkImages.GetImage(FrameworkImages.ImageIds16.AttachmentSmall);
            }

            return img;
        }

        #region Modify cell attributes
        /// <summary>
        /// Modify cell attributes
        /// This method allows you do determine if a cell should be forcebly modified to formatted 
        /// in a read/only cell style.
        /// </summary>
        public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, DevExpress.Utils.AppearanceObject appearance)
        {
        }
        #endregion
        #region Register persistent grid state types
        /// <summary>
        /// Register persistent grid state types
        /// </summary>
        public Type GetPersistentGridStateType(string context)
        {
            // The same MessageState layout is used for every context.
            return typeof(MessageState);
        }
        #endregion

        #region IPropertyValueProvider implementation
        /// <summary>
        /// Values are computed synchronously and reported once, at 100 percent, as a single batch.
        /// </summary>
        public void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            PropertyRetrievalIncrementalResults results = new PropertyRetrievalIncrementalResults(GetPropertyValues(args), args.Definitions);
            worker.ReportProgress(100, results);
        }

        public PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            Hashtable results = new Hashtable();
            GetExplorerObjectProperties(args.RetrievalObjects, args.Definitions, results);
            return PropertyRetrievalValues.FromHashtable(results);
        }

        /// <summary>
        /// Fills results with one table per message object, mapping system name to value, from
        /// three sources: server values, fields of new messages, and the computed attachment
        /// column.
        /// </summary>
        public void GetExplorerObjectProperties(IEnumerable explorerObjects, IEnumerable properties, Hashtable results)
        {
            // New messages are collected for in-memory values; only the IDs of the others are sent
            // to the service.
            List<IExplorerObject> m_MessagesForView = new List<IExplorerObject>();
            List<IExplorerObject> m_readOnlyMesageObjects = new List<IExplorerObject>();
            List<long> msgIds = new List<long>();
            Dictionary<long, IExplorerObject> dictMsgId2ExplorerObject = new Dictionary<long, IExplorerObject>();
            foreach (IExplorerObject ex in explorerObjects)
            {
                if (ex is MessageExplorerObject)
                {
                    MessageExplorerObject msgObj = ex as MessageExplorerObject;
                    if (msgObj.Message.IsNewMessage)
                    {
                        m_MessagesForView.Add(msgObj);
                    }
                    else
                    {
                        m_readOnlyMesageObjects.Add(msgObj);
                        msgIds.Add(msgObj.Message.MessageID);
                    }

                    // add to the dict
                    dictMsgId2ExplorerObject[msgObj.Message.MessageID] = msgObj;
                }
            }

            List<long> propIDs = new List<long>();
            List<PropertyDefinition> internalDefs = new List<PropertyDefinition>();
            Dictionary<long, string> dictId2name = new Dictionary<long, string>();

            // Internal definitions other than the attachment icon are neither fetched nor
            // computed. Every definition's Id is mapped to its SystemName so that server results
            // can be stored by name.
            foreach (PropertyDefinition propDef in properties)
            {
                if ((propDef.IsInternal) &&
                        (propDef.SystemName == PROP_CO_COMMENTS_ATTACHMENTICON_KEY))
                {
                    internalDefs.Add(propDef);
                }
                else if (!propDef.IsInternal)
                {
                    propIDs.Add(propDef.Id);
                }

                dictId2name[propDef.Id] = propDef.SystemName;
            }

            List<PropertyItem> lstProp = new List<PropertyItem>();
            // The service call is skipped when there are no existing messages or no server-side
            // columns, leaving lstProp empty.
            if ((msgIds.Count > 0) && (propIDs.Count > 0))
            {
                lstProp = COServices.Instance.GetPropertiesByMessageId(ConnectionManager.Instance.Connection, msgIds, propIDs);
            }
            // set the properties for each explorer object based on this retrieved list.
            foreach (PropertyItem propItem in lstProp)
            {
                // Each returned ObjectID must be one of the requested message IDs; otherwise this
                // dictionary lookup throws.
                IExplorerObject exObj = dictMsgId2ExplorerObject[propItem.ObjectID];
                // add each property to the hashtable
                Hashtable hashProps = results[exObj] as Hashtable;
                // A table is created the first time a message receives a value.
                if (hashProps == null)
                {
                    hashProps = new Hashtable();
                    results[exObj] = hashProps;
                }
                // The server returns definition IDs, which are turned back into system names
                // because results are keyed by SystemName.
                string name = dictId2name[propItem.PropertyDefinitionID];
                hashProps[name] = propItem.Value;
            }

            // add the new message internal property definitions
            foreach (IExplorerObject exObj in m_MessagesForView)
            {
                // New messages were never sent to the service, so every requested column they show
                // is filled here from the message object.
                MessageExplorerObject msgExpObj = exObj as MessageExplorerObject;

                // A new message's table is normally created here, since the server loop above only
                // covers existing message IDs.
                Hashtable hashProps = results[exObj] as Hashtable;
                if (hashProps == null)
                {
                    hashProps = new Hashtable();
                    results[exObj] = hashProps;
                }

                // Definitions whose system name matches none of the branches below leave no entry,
                // so those cells stay empty.
                foreach (PropertyDefinition propDef in properties)
                {
                    if (propDef.SystemName == PROP_CO_COMMENTS_SUBJECT_KEY)
                    {
                        hashProps.Add(PROP_CO_COMMENTS_SUBJECT_KEY, msgExpObj.Message.Title);
                    }
                    else if (propDef.SystemName == PROP_CO_COMMENTS_CREATEBY_KEY)
                    {
                        hashProps.Add(PROP_CO_COMMENTS_CREATEBY_KEY, msgExpObj.Message.CreateUser);
                    }
                    else if (propDef.SystemName == PROP_CO_COMMENTS_CREATE_KEY)
                    {
                        hashProps.Add(PROP_CO_COMMENTS_CREATE_KEY, msgExpObj.Message.CreateDate);
                    }
                    else if (propDef.SystemName == PROP_CO_COMMENTS_STATE_KEY)
                    {
                        hashProps.Add(PROP_CO_COMMENTS_STATE_KEY, msgExpObj.Message.State);
                    }
                    else if (propDef.SystemName == PROP_CO_COMMENTS_MESSAGE_KEY)
                    {
                        hashProps.Add(PROP_CO_COMMENTS_MESSAGE_KEY, msgExpObj.Message.Content);
                    }
                    else if (propDef.SystemName == PROP_CO_COMMENTS_ATTACHMENTICON_KEY)
                    {
                        // The value is a resource string, not an image: MessageState's image list
                        // shows the attachment icon for manualAttachments and the document icon
                        // for IDS_NO_ATTACHMENTS.
                        if (msgExpObj.Message.AttachFileIds.Count > 0)
                        {
                            hashProps.Add(PROP_CO_COMMENTS_ATTACHMENTICON_KEY, Resource.manualAttachments);
                        }
                        else
                        {
                            hashProps.Add(PROP_CO_COMMENTS_ATTACHMENTICON_KEY, Resource.IDS_NO_ATTACHMENTS);
                        }
                    }
                }
            }

            // For existing messages only the attachment column is computed here, because internal
            // definitions were left out of the IDs sent to the service.
            foreach (PropertyDefinition propDef in internalDefs)
            {
                foreach (IExplorerObject exObj in m_readOnlyMesageObjects)
                {
                    MessageExplorerObject msgExpObj = exObj as MessageExplorerObject;

                    Hashtable hashProps = results[exObj] as Hashtable;
                    if (hashProps == null)
                    {
                        hashProps = new Hashtable();
                        results[exObj] = hashProps;
                    }

                    // Hashtable.Add is used because the server never returns this internal key, so
                    // it is not already in the table.
                    if (propDef.SystemName == PROP_CO_COMMENTS_ATTACHMENTICON_KEY)
                    {
                        if (msgExpObj.Message.AttachFileIds.Count > 0)
                        {
                            hashProps.Add(PROP_CO_COMMENTS_ATTACHMENTICON_KEY, Resource.manualAttachments);
                        }
                        else
                        {
                            hashProps.Add(PROP_CO_COMMENTS_ATTACHMENTICON_KEY, Resource.IDS_NO_ATTACHMENTS);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// No editor is offered; the setter ignores the assigned value.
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
        #endregion

        #region IExplorerObjectType implementation
        /// <summary>
        /// Display name of this object type, taken from resources.
        /// </summary>
        public string Name => Resource.IDS_CO_COMMENT_NAME;
     

        #endregion

        #region IPropertyDefinitionProvider members

        /// <summary>
        /// Null for every cell, so the grid's own text is shown.
        /// </summary>
        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return null;
        }

        /// <summary>
        /// Defaults to the cell's current text. For the attachment column it shows the
        /// no-attachments text, or IDS_NUM_ATTACHMENTS formatted with the count; for example, three
        /// attached files put 3 into the format string.
        /// </summary>
        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            string dataTip = strCurrentValue;
            MessageExplorerObject msgExObj = explorerObject as MessageExplorerObject;
            if (msgExObj != null)
            {
                string key = propDef.SystemName;
                if (key == PROP_CO_COMMENTS_ATTACHMENTICON_KEY)
                {
                    if (msgExObj.Message.AttachFileIds.Count == 0)
                    {
                        dataTip = Resource.IDS_NO_ATTACHMENTS;
                    }
                    else
                    {
                        dataTip = string.Format(Resource.IDS_NUM_ATTACHMENTS, msgExObj.Message.AttachFileIds.Count);
                    }
                }
            }

            return dataTip;
        }
        #endregion

        #region IPropertyDefinitionProvider interface
        // ------------------------------------------------------------
        // IPROPERTYDEFINITIONPROVIDER
        // ------------------------------------------------------------
        /// <summary>
        /// The function that the framework calls when it requests information about the property definitions
        /// that a Types wants to add to explorer.  All properties specified here should have a corresponding
        /// entry available in the GetExplorerObjectProperties function above.
        /// </summary>
        /// <returns>A list of of the property definitions to be added</returns>
        public PropertyDefinitionDictionary LoadDefinitions()
        {
            // Server definitions are requested with the "FRMMSG" argument, copied into a new
            // dictionary, and followed by the attachment column.
            Connectivity.Request.Foundation.Currency.PropertyDefinitionDictionary propDefCollection = new PropertyDefinitionDictionary();
            ServiceRequests.GetPropertyDefinitions coMessagePropDefRequest = new ServiceRequests.GetPropertyDefinitions(ConnectionManager.Instance.Connection, "FRMMSG");
            // The request is set not to filter by the admin-only system property flag.
            coMessagePropDefRequest.FilterByAdminOnlySystemProps = false;

            // Result is read straight after Execute returns.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(coMessagePropDefRequest);
            Connectivity.Request.Foundation.Currency.PropertyDefinitionDictionary propDictionary = coMessagePropDefRequest.Result;

            foreach (PropertyDefinition propDef in propDictionary.Values)
            {
                // The subject column keeps its key but is shown under a resource display name.
                if (propDef.SystemName == PROP_CO_COMMENTS_SUBJECT_KEY)
                {
                    propDef.DisplayName = Resource.IDS_MESSAGE_COMMENT_PROPERTY_NAME;
                }

                propDefCollection.Add(propDef);
            }

            // The attachment column is built locally with Id 0, and its key matches the internal
            // checks in retrieval and in the data tip.
            PropertyDefinition attachmentDef = new PropertyDefinition(0, null, PROP_CO_COMMENTS_ATTACHMENTICON_KEY, PROP_CO_COMMENTS_ATTACHMENTICON_NAME);
            propDefCollection.Add(attachmentDef);

            return propDefCollection;
        }
        #endregion

        /// <summary>
        /// Clears any needed cached information after a Get/Refresh explorer objects call
        /// </summary>
        /// <param name="explorerObjects"></param>
        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
        }

        /// <summary>
        /// Grid layout for the comments grid. It gives the attachment column fixed icon metadata
        /// and sets which columns appear by default.
        /// </summary>
        public class MessageState : GridState
        {
            public MessageState()
            {
                GridState.ColumnMetaData cInfo = new GridState.ColumnMetaData();

                cInfo = new GridState.ColumnMetaData();
                // The icon column is pinned to ICON_COLUMN_WIDTH, 20 by default, and cannot be
                // edited, filtered or grouped, but can still be moved and sorted.
                cInfo.FixedWidth = ICON_COLUMN_WIDTH;
                cInfo.Editable = false;
                cInfo.CanBeFiltered = false;
                cInfo.CanBeGrouped = false;
                cInfo.CanBeMoved = true;
                cInfo.CanBeSorted = true;
                cInfo.ExplorerImageList = new ExplorerImageList();

                // The image list maps cell values to icons; these resource strings must equal
                // those written by GetExplorerObjectProperties, or no icon is shown.
                cInfo.ExplorerImageList.AddImage(() => { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.AttachmentSmall); }, Resource.manualAttachments);
                cInfo.ExplorerImageList.AddImage(() => { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Document); }, Resource.IDS_NO_ATTACHMENTS);

                this.ColumnSetupInfo.Add(PROP_CO_COMMENTS_ATTACHMENTICON_KEY, cInfo);

                // No preview column is set; the preview line count is set to 3.
                PreviewColumn = string.Empty;
                PreviewLineCount = 3;
            }

            /// <summary>
            /// Public static and mutable; it is read in the constructor, so a change affects only
            /// states created afterwards.
            /// </summary>
            public static int ICON_COLUMN_WIDTH = 20;
            
            /// <summary>
            /// After the base reset, the default columns are, in order: subject, attachment icon,
            /// creator, create date and state; the message text is not among them.
            /// </summary>
            public override void Reset()
            {
                base.Reset();

                // Default initial column
                Columns.Add(PROP_CO_COMMENTS_SUBJECT_KEY);
                Columns.Add(PROP_CO_COMMENTS_ATTACHMENTICON_KEY);
                Columns.Add(PROP_CO_COMMENTS_CREATEBY_KEY);
                Columns.Add(PROP_CO_COMMENTS_CREATE_KEY);
                Columns.Add(PROP_CO_COMMENTS_STATE_KEY);
            }
        }
    }
}
