/*
 * Supplies BOM report data from an open BOM editor by overriding the ReportDataTableProvider steps
 * for property definitions, rows and values. Definitions come from the editor data model's
 * property provider, and the rows flatten the editor's all-levels grid data source. Values are
 * collected into a nested Hashtable and copied into a PropertyRetrievalValues; in tree view the
 * BOM row order is replaced with a multi-level order. GetReportParams separately builds string
 * report parameters for a root item revision. Each step reports progress at 0 and 100, and
 * failures loading definitions or values are wrapped in ReportDataException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Explorer.Item.Objects;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;

using ItemRevision = Connectivity.Services.Item.ItemRevision;

namespace Connectivity.Explorer.Item.Objects
{
    public class BOMReportTableProvider : ReportDataTableProvider
    {
        #region Private Members
        BomUIMgr m_bomEditor;
        /// <summary>
        /// Selects the tree or flat shape of the grid data source and whether row order values are
        /// multi-level.
        /// </summary>
        bool m_isTreeView;
        #endregion Private Members

        public BOMReportTableProvider(XmlDocument rdlDocument, BomUIMgr bomEditor, bool isTreeView) : base(rdlDocument)
        {
            this.m_bomEditor = bomEditor;
            this.m_isTreeView = isTreeView;
        }

        protected override List<PropertyDefinition> GetReportPropertyDefinitions(List<string> propertyKeys)
        {
            try
            {
                ReportProgress(Steps.GetPropertyDefinitions, 0);
                // Returns every definition known to the editor data model's property provider.
                List<PropertyDefinition> propDefs = this.m_bomEditor.DataModel.PropertyProvider.Definitions.Values.ToList();
                ReportProgress(Steps.GetPropertyDefinitions, 100);

                return propDefs;
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception under the
                // PROPERTY_NAME_LOAD_FAILED cause.
                throw new ReportDataException(ReportDataException.ErrorCause.PROPERTY_NAME_LOAD_FAILED, e);
            }
        }

        protected override List<IExplorerObject> GetDataRows()
        {
            List<IExplorerObject> search_collection = new List<IExplorerObject>();
            ReportProgress(Steps.GetObjects, 0);
            // The result maps to lists of rows, which are concatenated in the dictionary's
            // enumeration order; exceptions here are not wrapped.
            var searchObjects = this.m_bomEditor.GetGridAllLevelsDataSource(m_isTreeView);

            foreach (List<IExplorerObject> childList in searchObjects.Values)
            {
                search_collection.AddRange(childList);
            }
            ReportProgress(Steps.GetObjects, 100);

            return search_collection;
        }

        protected override PropertyProvider.PropertyRetrievalValues GetReportPropertyValues(List<PropertyDefinition> propDefs, List<IExplorerObject> objects)
        {
            try
            {
                ReportProgress(Steps.GetPropertyValues, 0);
                PropertyProvider.PropertyRetrievalValues propertyValues = new PropertyProvider.PropertyRetrievalValues();
                Hashtable reportHasTable = new Hashtable();

                // The objects are cast with "as", so entries that are not ItemUIObject are passed
                // as null. The call fills reportHasTable with one Hashtable per object, mapping
                // property names to values.
                m_bomEditor.DataModel.GetExplorerObjectProperties(objects.Select(n => n as ItemUIObject), propDefs, reportHasTable);

                IDictionaryEnumerator enumerator = reportHasTable.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ItemUIObject obj = enumerator.Key as ItemUIObject;
                    Hashtable propertyHasTable = enumerator.Value as Hashtable;

                    // Entries whose key or value is not of the expected type are skipped.
                    if (obj != null && propertyHasTable != null)
                    {
                        IDictionaryEnumerator propEnumerator = propertyHasTable.GetEnumerator();
                        while (propEnumerator.MoveNext())
                        {
                            string propDefName = propEnumerator.Key as string;
                            object value = propEnumerator.Value;
                            
                            if (propDefName != null)
                            {
                                // In tree view the stored row order is replaced by the value from
                                // GetMultiLevelRowOrder, computed through the editor's item data
                                // manager.
                                if (propDefName == "ItemBomOrder_BomRow" && this.m_isTreeView)
                                {
                                    value = obj.GetMultiLevelRowOrder(this.m_bomEditor.ItemDataMgr);
                                }

                                // Null values are not stored, so those cells stay empty in the
                                // result.
                                if (value != null)
                                {
                                    propertyValues.SetValue(obj, propDefName, value);
                                }
                            }
                        }
                    }
                }

                ReportProgress(Steps.GetPropertyValues, 100);
                return propertyValues;
            }
            catch (Exception e)
            {
                throw new ReportDataException(ReportDataException.ErrorCause.PROPERTY_VALUE_LOAD_FAILED, e);
            }
        }

      
        public Dictionary<string, string> GetReportParams(ItemRevision root)
        {
            Dictionary<string, string> reportParams = new Dictionary<string, string>();

            // Connection user name and vault name become the first two parameters.
            Connection connection = ConnectionManager.Instance.Connection;

            reportParams["Vault_UserName"] = connection.UserName;
            reportParams["Vault_VaultName"] = connection.Vault;

            
            List<PropertyDefinition> propDefs = this.m_bomEditor.DataModel.PropertyProvider.Definitions.Values.ToList();

            GetPropertyValues request = new GetPropertyValues(connection, new List<IEntity>() { root }, propDefs);
            // The request runs through the shared request executor, and its Result is read right
            // after execution.
            Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            PropertyValues propValues = request.Result;

            //set the actual system name values first
            foreach (PropertyValue value in propValues.GetValues())
            {
                // System names are written first. The display-name loop below adds a key only if
                // it is not already present, so when a system name and a display name encode to
                // the same key, the system name's value is kept.
                if ((value != null) && (value.Value != null))
                {
                    string propName = value.PropertyDefinition.SystemName;
                    string key = "ItemBOM_" + StringUtils.EncodeClsCompliantName(propName);
                    SetParamValue(key, value.Value, reportParams);
                }
            }
            //Report does not handle property keys having "-"s in them
            foreach (PropertyValue value in propValues.GetValues())
            {
                if ((value != null) && (value.Value != null))
                {
                    string propName = value.PropertyDefinition.DisplayName;
                    string key = "ItemBOM_" + StringUtils.EncodeClsCompliantName(propName);
                    if (!reportParams.ContainsKey(key))
                    {
                        SetParamValue(key, value.Value, reportParams);
                    }
                }
            }

            return reportParams;
        }

        /// <summary>
        /// MinValue and MaxValue dates are stored as null; other dates and all other values use
        /// ToString. The value must be non-null, and both callers here check that first.
        /// </summary>
        public static void SetParamValue(string key, object value, Dictionary<string, string> reportParams )
        {
            if (value is DateTime)
            {
                DateTime dtValue = (DateTime)value;
                if (dtValue.Equals(DateTime.MinValue) || (dtValue.Equals(DateTime.MaxValue) ))
                {
                    reportParams[key] = null;
                }
                else
                {
                    reportParams[key] = dtValue.ToString();
                }
            }
            else
                reportParams[key] = value.ToString();
        }

    }
}
