/*
 * Supplies columns and values for FileLinkedChangeOrder rows: the base change order definitions
 * plus the file properties Revision and State(Ver), taken from the file object provider. When
 * values are requested, the base fills the change order values first. The two file properties are
 * then fetched in one batch for the distinct file versions behind the rows and copied into each
 * row's result table, keyed by system name.
 */
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Request.Foundation.Currency;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class FileLinkedChangeOrderPropertyProvider : ChangeOrderObjectTypePropertyProvider
	{
		#region Public

		public FileLinkedChangeOrderPropertyProvider()
		{
            // The provider answers its own definition and value queries and registers no search
            // provider.
            this.Name = this.ProviderName;
            this.DefinitionProvider = this;
            this.ValueProvider = this;
            this.SearchProvider = null;
		}

		#endregion Public

		#region Protected Properties

		private string ProviderName
		{
			get { return Resource.IDS_CHANGE_ORDERS_TYPE_NAME; }
		}

		#endregion Protected Properties

		#region Protected Methods

		protected override PropertyDefinitionDictionary InitiPropertyDefinitionDictionary()
		{
            // Base definitions are built first, so the two file definitions are appended after
            // them in PropertyList; only those the file provider returns non-null are added.
            base.InitiPropertyDefinitionDictionary();

            //get property definitions from Explorer.Document.FileObjectTypePropertyProvider
            FileObjectTypePropertyProvider prov = GetFilePropertyProvider();

            //get property definitins
            PropertyDefinition pd = prov.Definitions["Revision"];
            if (pd != null)
            {
                PropertyList.Add(pd);
            }
            
            pd = prov.Definitions["State(Ver)"];
            if (pd != null)
            {
                PropertyList.Add(pd);
            }
            return PropertyList;
		}
		#endregion Protected Methods

		#region Public Abstract IVaultObject Members

		/// <summary>
		/// Every context uses the same FileLinkedCOGridState type for saving grid layout.
		/// </summary>
		public override Type GetPersistentGridStateType(string context)
		{
			return typeof (FileLinkedCOGridState);
		}

		#endregion Protected Methods

		#region Public Virtual IPropertyValueProvider Members

		/// <summary>
		/// Outputs properties for the FileLinkedChangeOrder objects
		/// </summary>
		public override void GetExplorerObjectProperties(IEnumerable explorerObjects, IEnumerable properties, Hashtable results)
		{
            //do base first
            base.GetExplorerObjectProperties(explorerObjects, properties, results);

            // Only the two file properties are handled here; the base call fills the rest.
            // propDefIdMapping turns a returned definition id back into the system-name key used
            // in the results.
            List<PropertyDefinition> fileProperties = new List<PropertyDefinition>();
            Dictionary<long, String> propDefIdMapping = new Dictionary<long, string>();

            foreach (PropertyDefinition prop in properties)
            {
                if (prop.SystemName == "Revision" ||
                    prop.SystemName == "State(Ver)")
                {
                    fileProperties.Add(prop);
                    propDefIdMapping[prop.Id] = prop.SystemName;
                }
            }

            // recordedIDs keeps a file version from being requested twice. entityIDMapping groups
            // rows by version id, so one fetched value fans out to every row of that version. For
            // example, two change orders linked to file version 42 give one request entry and two
            // table writes.
            List<long> recordedIDs = new List<long>();
            List<IEntity> entities = new List<IEntity>();
            Dictionary<long, List<IExplorerObject>> entityIDMapping = new Dictionary<long, List<IExplorerObject>>();
            foreach (IExplorerObject eo in explorerObjects)
            {
                if (eo is FileLinkedChangeOrder)
                {
                    FileLinkedChangeOrder fo = eo as FileLinkedChangeOrder;
                    if (!recordedIDs.Contains(fo.FileVersion.Id))
                    {
                        recordedIDs.Add(fo.FileVersion.Id);
                        entities.Add(fo.FileVersion);
                    }
                    if (!entityIDMapping.ContainsKey(fo.FileVersion.VersionId))
                    {
                        entityIDMapping[fo.FileVersion.VersionId] = new List<IExplorerObject>();
                    }
                    entityIDMapping[fo.FileVersion.VersionId].Add(fo);
                }
            }

            Connectivity.Request.Foundation.Currency.PropertyValues pvs = null;
            // No request is made unless at least one file property was asked for and at least one
            // row is a FileLinkedChangeOrder.
            if (fileProperties.Count > 0 && entities.Count > 0)
            {
                pvs = FoundationRequestWrapper.GetPropertyValues(entities, fileProperties);
            }

            if (pvs != null)
            {
                foreach (PropertyValue pv in pvs.GetValues())
                {
                    foreach (IExplorerObject eo in entityIDMapping[pv.Entity.EntityIterationId])
                    {
                        // results maps each row to a Hashtable of system name to value; one is
                        // created here if the base call left none.
                        Hashtable table = results[eo] as Hashtable;
                        if (table == null)
                        {
                            table = new Hashtable();
                            results[eo] = table;
                        }
                        string key = propDefIdMapping[pv.PropertyDefinition.Id];
                        if (key != null)
                        {
                            table[key] = pv.Value;
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Reuses the cached file provider when one is registered; otherwise it builds a new one
        /// just to read its definitions.
        /// </summary>
        private static FileObjectTypePropertyProvider GetFilePropertyProvider()
        {
            FileObjectTypePropertyProvider prov = (FileObjectTypePropertyProvider)ExplorerApp.PropertyManager.GetProviderCache(typeof(FileExplorerObject));  //get property definitions from Explorer.Document.FileObjectTypePropertyProvider
            if (prov == null)
            {
                prov = new FileObjectTypePropertyProvider(FileObjectType.FileObjectTypeName);  
            }
            return prov;
        }
        #endregion Public Virtual IPropertyValueProvider Members
	}
}
