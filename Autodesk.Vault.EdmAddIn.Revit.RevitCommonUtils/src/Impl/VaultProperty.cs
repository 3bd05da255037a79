/*
 * Reads folder property values from the vault by running requests on the shared connection, mainly
 * to map folders to their SharePath property. GetSharePathMappingFoldersBySearch finds the folders
 * that have SharePath defined and passes them to GetMappingByFolders. That method resolves the
 * property definition, clears the cached values of those folders, fetches fresh values and keeps
 * only non-empty strings. A missing definition, an empty search result or a failed cache clear
 * gives an empty dictionary instead of an exception.
 */
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Common;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using static Connectivity.Request.Foundation.Shared.PropertyUtils;
using Connectivity.Services.Document;
using SearchCondition = Connectivity.Request.Common.SearchCondition;
using SearchType = Connectivity.Request.Common.SearchType;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IVaultProperty))]
    public class VaultProperty : IVaultProperty
    {
        #region CONSTANTS
        /// <summary>
        /// System name of the property used both to search for folders and to resolve the property
        /// definition.
        /// </summary>
        private const string PROPERTYNAME_SHAREPATH = "SharePath";
        #endregion

        #region CONSTRUCTOR

        public VaultProperty()
        {
        }
        #endregion

        #region PUBLIC INTERFACE METHODS
        
        /// <summary>
        /// Returns whatever the request yields; GetMappingByFolders treats a null result as the
        /// property being absent.
        /// </summary>
        public PropertyDefinition GetPropertyDefinition(string systemName)
        {
            GetPropertyDefinition requestProperyDefinition = new GetPropertyDefinition(ConnectionManager.Instance.Connection, systemName);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(requestProperyDefinition);
            return requestProperyDefinition.Result;
        }

        public PropertyValues GetPropertyValues(List<IEntity> entities, List<PropertyDefinition> propDefs)
        {
            // An empty entity or definition list returns null without sending any request.
            if (entities.Count == 0 || propDefs.Count == 0)
            {
                return null;
            }

            // The whole cache of these entities is cleared so the values come fresh from the
            // vault; a failed clear returns null rather than possibly stale values.
            ClearPropertyCache requestClearPropertyCache = new ClearPropertyCache(ConnectionManager.Instance.Connection,
                                                                                    entities,
                                                                                    EClearType.ENTIRE_CACHE);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(requestClearPropertyCache);
            if (!requestClearPropertyCache.Result)
            {
                return null;
            }

            GetPropertyValues requestGetPropertyValues = new GetPropertyValues(ConnectionManager.Instance.Connection, entities, propDefs);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(requestGetPropertyValues);

            return requestGetPropertyValues.Result;
        }

        public Dictionary<Folder, string> GetSharePathMappingFoldersBySearch()
        {
            var searchConditions = new List<SearchCondition>
                    {
                        new SearchCondition(PROPERTYNAME_SHAREPATH, SearchType.HasPropertyDefined)
                    };

            var request = new FindFoldersBySearchConditions(ConnectionManager.Instance.Connection, new List<Folder>(), true,
                                                                searchConditions, null, true, string.Empty);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            // A null at any level of the result, or no folders found, gives an empty map.
            if (request.Result == null || request.Result.Folders == null || request.Result.Folders.Count <= 0)
            {
                return new Dictionary<Folder, string>();
            }

            return GetMappingByFolders(request.Result.Folders);
        }

        public Dictionary<Folder, string> GetMappingByFolders(List<Folder> folders)
        {
            var foldersWithMapping = new Dictionary<Folder, string>();
            // Without a SharePath definition no folder can have a mapping, so the map stays empty.
            PropertyDefinition propDef = GetPropertyDefinition(PROPERTYNAME_SHAREPATH);
            if (propDef == null)
            {
                return foldersWithMapping;
            }

            List<PropertyDefinition> propDefs = new List<PropertyDefinition>();
            propDefs.Add(propDef);

            List<IEntity> entities = new List<IEntity>(folders.Count);
            foreach (Folder folder in folders)
            {
                entities.Add(folder as IEntity);
            }

            var propVals = GetPropertyValues(entities, propDefs);
            // A null or empty value set covers both a failed cache clear and folders that carry no
            // values.
            if (propVals == null || propVals.GetNumberOfValues() <= 0)
            {
                return foldersWithMapping;
            }

            foreach (var folder in folders)
            {
                // Guards against a folder listed twice in the input; only its first occurrence is
                // added.
                if (!foldersWithMapping.ContainsKey(folder))
                {
                    var sharePath = propVals.GetValue(folder, propDef) as string;
                    // Values that are null, not strings or empty are skipped, so every entry in
                    // the map has a non-empty path.
                    if (!string.IsNullOrEmpty(sharePath))
                    {
                        foldersWithMapping.Add(folder, sharePath);
                    }
                }
            }

            return foldersWithMapping;
        }

        #endregion
    }
}
