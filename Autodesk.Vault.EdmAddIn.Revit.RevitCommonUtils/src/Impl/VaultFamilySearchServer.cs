/*
 * Runs family searches against the Vault document service and shapes the results into FS objects.
 * GetFacetSets has two modes. With no file iteration ids and no search conditions, it returns one
 * FSFacetSet per root category value and records the root field's display name; otherwise it
 * returns every facet set for the clause, each wrapped as-is. GetFileElements fetches a page of
 * file elements and keeps those with a title. It then looks up the vault path of each one's latest
 * file through ClassFactory-resolved services and pairs titles with paths. The id properties
 * expose fixed field ids for building and recognising search conditions.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Connectivity.Application.VaultBase;
using Connectivity.Request.DocumentPS.Proxies;
using System.Linq;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    // This class wraps all vault calls needed for search
    [ActiveClass(typeof(IFamilySearchServer))]
    public class VaultFamilySearchServer : IFamilySearchServer
    {
        #region Members
        private const string ROOT_FIELD_ID = "Category!{4C3C67C3-77A1-43A7-9FC5-20F65324C33F}!nvarchar";
        private const string SEARCH_FIELD_NAME = "sys_Contents";
        private const string TITLE_STRING = "Title!{4C3C67C3-77A1-43A7-9FC5-20F65324C33F}!nvarchar";
        private const string PROP_ID_FILE_MASTER_ID = "sys_FileMasterId";
        private const string PROP_ID_FILE_ITERATION_ID = "sys_FileIterationId";
        /// <summary>
        /// Stays null until GetFacetSets runs in root mode and sees a root facet set; once a
        /// non-blank name is stored it is not replaced.
        /// </summary>
        private string _rootFieldDisplayName = null;

        #endregion

        #region IFamilySearchServer<T> Members

        /// <summary>
        /// Gets the facet sets.
        /// </summary>
        /// <param name="fileIterationIds">The file iteration ids of the files to search in</param>
        /// <param name="searchClause">search clause</param>
        /// <param name="filter">The filter.</param>
        /// <param name="computeFacetValues">if set to <c>true</c> [compute facet values].</param>
        /// <returns></returns>
        public FSFacetSet[] GetFacetSets(long[] fileIterationIds, FSSearchClause searchClause, FacetSetFilter filter, bool computeFacetValues)
        {
            List<FSFacetSet> facetSets = new List<FSFacetSet>();
            if (fileIterationIds == null || fileIterationIds.Length == 0)
            {
                // Root mode applies only when there are no file ids and the clause is null or
                // holds no conditions; with no file ids but some conditions, execution falls
                // through to the query below.
                if (searchClause == null || searchClause.CondArray == null || (searchClause.CondArray != null && searchClause.CondArray.Count() == 0))
                {
                    FacetSet[] results = DocumentServicePSMethods.FindFileElementFacetSetsBySearchClause(
                                            ConnectionManager.Instance.Connection,
                                            null,
                                            filter,
                                            computeFacetValues,
                                            GetFamilySearchSrchConds(),
                                            fileIterationIds);

                    // Only the first returned facet set is examined, and only when its property is
                    // the root field; otherwise the result is an empty array.
                    if (results.Length > 0 && results[0] != null)
                    {
                        FacetSet facetSet = results[0];
                        if (facetSet.PropDef.Id == RootFieldID)
                        {
                            foreach (Facet f in facetSet.FacetArray)
                            {
                                // Each root facet value becomes a facet set whose property
                                // definition carries the value as its display name and the root
                                // field as its id, so values "Doors" and "Windows" give two sets
                                // named "Doors" and "Windows".
                                facetSets.Add(new FSFacetSet(null, new FSPropertyDef(f.Val.ToString(), facetSet.PropDef.Id,
                                                                                     FileElementDataType.eSTRING, true, false)));
                            }

                            if (string.IsNullOrWhiteSpace(_rootFieldDisplayName))
                            {
                                _rootFieldDisplayName = facetSet.PropDef.DispName;
                            }
                        }
                    }
                    return facetSets.ToArray();
                }
            }

            // A null clause is sent as null, otherwise its FESearchClause is sent; every returned
            // facet set is wrapped unchanged.
            FacetSet[] normal_results = DocumentServicePSMethods.FindFileElementFacetSetsBySearchClause(
                                    ConnectionManager.Instance.Connection,
                                    searchClause == null ? null : searchClause.FESearchClause,
                                    filter,
                                    computeFacetValues,
                                    GetFamilySearchSrchConds(),
                                    fileIterationIds);

            foreach (var facetSet in normal_results)
            {
                facetSets.Add(new FSFacetSet(facetSet));
            }

            return facetSets.ToArray();
        }

        /// <summary>
        /// Gets the root search field ID
        /// </summary>
        public string RootFieldID
        {
            get { return ROOT_FIELD_ID; }
        }

        public string RootFieldDisplayName
        {
            get { return _rootFieldDisplayName; }
        }

        public string SearchTextFieldID
        {
            get { return SEARCH_FIELD_NAME; }
        }

        public string SelectedFileFieldID
        {
            // File conditions built on this id therefore match a file iteration id.
            get { return PROP_ID_FILE_ITERATION_ID; }
        }

        /// <summary>
        /// Gets the file elements.
        /// </summary>
        /// <param name="fileIterationIds">The file iteration ids of the files to search in</param>
        /// <param name="searchClause">search clause</param>
        /// <param name="startingBookmark">The starting bookmark.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <returns></returns>
        public FSFamilyType[] GetFileElements(long[] fileIterationIds, FSSearchClause searchClause, int startingBookmark, out PageInfo pageInfo)
        {
            List<FSFamilyType> fsFamilyTypes = new List<FSFamilyType>();
            List<long> fileMasterIds = new List<long>();
            List<string> FamilyTypes = new List<string>();
            List<FileElement> fileElements = new List<FileElement>();

            int total;

            // startingBookmark is passed by ref, and whatever value it holds after the call goes
            // into the returned PageInfo along with the server's total count.
            fileElements.AddRange(DocumentServicePSMethods.FindFileElementsBySearchClause(
                                    ConnectionManager.Instance.Connection,
                                    searchClause == null ? null : searchClause.FESearchClause,
                                    ref startingBookmark,
                                    out total,
                                    GetFamilySearchSrchConds(),
                                    fileIterationIds));

            // Elements with no title or an empty one are skipped, so each kept title and its
            // master id sit at the same index in their lists.
            foreach (var fileElement in fileElements)
            {
                string strFamilyType = getFamilyElementFamilyType(fileElement);
                if (!string.IsNullOrEmpty(strFamilyType))
                {
                    FamilyTypes.Add(strFamilyType);
                    fileMasterIds.Add(fileElement.FileMasterId);
                }
            }

            if (fileMasterIds.Any())
            {
                List<string> vaultPaths = getFamilyFileVaultPaths(fileMasterIds.ToArray());
                // Titles and paths are paired by index and the loop runs to vaultPaths.Count, so
                // the result length, and the count in PageInfo, follows the number of paths
                // returned rather than the number of elements fetched.
                for (int i = 0; i < vaultPaths.Count; i++)
                {
                    fsFamilyTypes.Add(new FSFamilyType(FamilyTypes[i], vaultPaths[i]));
                }
            }

            pageInfo = new PageInfo(startingBookmark, fsFamilyTypes.Count, total);
            return fsFamilyTypes.ToArray();
        }

        // Converts a file master ID to its vault path
        private List<string> getFamilyFileVaultPaths(long[] fileMasterIds)
        {
            var fileOperator = ClassFactory.Resolve<IVaultFile>();
            var pathOperator = ClassFactory.Resolve<IVaultPath>();

            // The master ids are first resolved to their latest files, and the vault paths of
            // those files are returned as a list.
            return pathOperator.GetVaultPaths(fileOperator.GetLatestFilesByMasterIds(fileMasterIds)).ToList();
        }

        private object getFileElementProperty(FileElement fe, string title)
        {
            object val = null;
            // Returns the value of the first property whose id equals the requested id, or null
            // when none matches.
            foreach (FileElementProp prop in fe.PropArray)
            {
                // compare the desired field title to the fields associated with this family type
                if (prop.PropDef.Id == title)
                {
                    val = prop.Val;
                    break;
                }
            }
            return val;
        }

        private string getFamilyElementFamilyType(FileElement fe)
        {
            string val = string.Empty;
            // A missing title gives an empty string, which GetFileElements treats as having no
            // family type.
            object officialTitle = getFileElementProperty(fe, TITLE_STRING);
            if (officialTitle != null)
            {
                val = officialTitle.ToString();
            }
            return val;
        }

        private SrchCond[] GetFamilySearchSrchConds()
        {
            return null;
        }
        # endregion

    }


}
