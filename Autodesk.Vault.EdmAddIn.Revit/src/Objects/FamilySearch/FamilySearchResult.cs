using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Models;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch
{
    class FamilySearchResult : IEntity, ICloneable, IEntityImageProvider
    {
        // The entity class id for this class.
        public const string FAMILYFILESECLASSID = "FamilySearchResults";
        public static string FAMILYFILESECLASSDISPLAYNAME = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.FamilySearch_FamilySearchResults;

        public event Action<FamilySearchResult> FamilySearchCompleted;

        private long m_ID;
        private EntityClass m_eClass;

        /// <summary>
        /// Pages are numbered from 1, and the cache uses the same numbers.
        /// </summary>
        private int m_currentPage = 1;
        private int m_pageSize;
        /// <summary>
        /// Stays 1 until the first non-empty page sets it.
        /// </summary>
        private int m_totalPages = 1;

        private bool m_initialSearch = true;
        private Dictionary<int, PageInfo> m_cachedPages = new Dictionary<int, PageInfo>();

        // Disable to indicate that search is not in progress
        public FamilySearchResult (BrowseVaultNavigationModel navigateModel, long? fileIterationId, FSSearchClause searchClause)
        {
            this.CurrentlyPaging = false;

            this.NavigationModel = navigateModel;
            this.SearchClause = searchClause;
            this.FileIterationId = fileIterationId;

            this.m_ID = EntityIDGenerator.Generate(EntityClass, EntityName);
        }

        #region public

        public void BeginNextPageSearch()
        {
            this.CurrentlyPaging = true;

            this.m_currentPage++;
            this.BeginSearch();
        }

        public void BeginPreviousPageSearch()
        {
            this.CurrentlyPaging = true;

            this.m_currentPage--;
            this.BeginSearch();
        }

        public void BeginSpecificPageSearch(int page)
        {
            this.m_currentPage = page;
            this.BeginSearch();
        }

        // Initiate the search
        public void BeginSearch()
        {
            // Before the first page is loaded m_totalPages is 1, so no later page can be requested
            // yet.
            if (m_currentPage < 1 || m_currentPage > m_totalPages)
            {
                return;
            }

            // Only the range check happens here; the page itself is loaded later through
            // SearchFamilyTypeEntities.
            this.NavigationModel.Navigate(this, NavigationContext.FW_BROWSE_VAULT);
        }

        /// <summary>
        /// Contact the web service for the current page info
        /// </summary>
        /// <returns>Family Type file rows for the current page</returns>
        public IEnumerable<IEntity> SearchFamilyTypeEntities()
        {

            PageInfo currentPage = null;
            List<IEntity> familyTypeEntities = null;

            // Attempt to get the current page from cache
            GetPageFromCache(ref currentPage, ref familyTypeEntities);

            // if the page doesn't exist in cache, get it from the database
            if (currentPage == null || familyTypeEntities == null)
            {
                GetPageFromServer(ref currentPage, ref familyTypeEntities);
            }

            // perform the preliminary initial search on first run
            if (m_initialSearch)
            {
                InitalizeSearchResult(currentPage);
            }

            // Raised after the cache and page count are updated, so listeners read the current
            // TotalPages and TotalHits. It is raised even when no page was returned.
            if (FamilySearchCompleted != null)
                FamilySearchCompleted(this);

            // return the family Types in IEntity Format
            return familyTypeEntities;
        }

        public int TotalPages { get { return m_totalPages;} }
        /// <summary>
        /// The total hit count is read from the cached entry for page 1.
        /// </summary>
        public int TotalHits { get { return m_cachedPages.Count > 0 ? m_cachedPages[1].TotalHits : 0; } }
        public int CurrentPage { get { return m_currentPage; } }

        /// <summary>
        /// Navigation Model used to update Delete and Download buttons
        /// </summary>
        public BrowseVaultNavigationModel NavigationModel { get; set; }

        /// <summary>
        /// User selected search clause
        /// </summary>
        public FSSearchClause SearchClause { get; set; }

        /// <summary>
        /// File IterationId if user selects a vault file, null otherwise
        /// </summary>
        public long? FileIterationId { get; set; }

        // Returns true if page search operation in progress, false if not
        public bool CurrentlyPaging { get; set; }

        #endregion public

        #region private methods

        /// <summary>
        /// Populate the pageInfo and family type list from cached data
        /// </summary>
        private void GetPageFromCache(ref PageInfo pageInfo, ref List<IEntity> familyTypeEntities)
        {
            // On a miss TryGetValue sets pageInfo to null, which sends the caller to the server.
            if (m_cachedPages.TryGetValue(m_currentPage, out pageInfo))
            {
                familyTypeEntities = pageInfo.PageContent;
            }

        }

        /// <summary>
        /// Populate the pageInfo and family type list from server
        /// </summary>
        private void GetPageFromServer(ref PageInfo pageInfo, ref List<IEntity> familyTypeEntities)
        {

            // Get the page offset for the current page
            int pageOffset = 0;
            if (!m_initialSearch)
            {
                // recalculate the pageOffset 
                pageOffset = (m_currentPage - 1) * m_pageSize;
            }          
            // get the current page
            List<FSFamilyType> familyTypes = ClassFactory.Resolve<IFamilySearcher>().GetFamilyTypes(
                FileIterationId == null ? null : new[] { (long)FileIterationId },
                SearchClause,
                pageOffset,
                out pageInfo);

            // return if no results found
            if (pageInfo == null)
            {
                // Nothing is cached here, so familyTypeEntities stays null and the same page is
                // asked of the server on the next call.
                return;
            }

            // Get Family Type Entities
            familyTypeEntities = FamilyTypeEntity.ConvertToEntities(familyTypes);

            // Storing the entities on the PageInfo lets GetPageFromCache return them later without
            // another server call.
            pageInfo.PageContent = familyTypeEntities;

            // Cache the results        
            m_cachedPages[m_currentPage] = pageInfo;
        }

        private void InitalizeSearchResult(PageInfo pageInfo)
        {
            // perform the preliminary initial search on first run
            if (!m_initialSearch)
            {
                return;
            }

            // Only page 1 may set the page size and count; any other page would give a wrong size.
            if (m_currentPage != 1)
            {
                return;
            }

            // return if no results returned.  It will be retried on the next refresh
            if (pageInfo == null)
            {
                return;
            }

            // return if no results returned.  This is a valid scenario.  It will be retried on the next refresh
            if (pageInfo.HitsThisPage < 1)
            {
                return;
            }

            // return if results returned this page are greater than the total hits overall
            if (pageInfo.HitsThisPage > pageInfo.TotalHits)
            {
                return;
            }

            // The first page's hit count becomes the page size that every later page offset is
            // based on.
            m_pageSize = pageInfo.HitsThisPage;
            // Ceiling division. For example, 45 total hits at 20 per page gives 45 / 20 = 2, and
            // since 2 * 20 = 40 < 45 the next step raises it to 3 pages.
            m_totalPages = pageInfo.TotalHits / pageInfo.HitsThisPage;

            // Check for another page of results
            if (m_totalPages * m_pageSize < pageInfo.TotalHits)
            {
                m_totalPages++;
            }
            // Set only after a usable first page. On every early return the flag stays true, so
            // the next call tries again.
            m_initialSearch = false;
        }

        #endregion private methods

        #region Entity

        public EntityClass EntityClass
        {
            get
            {
                // Created once on first use; the constructor reaches this through its ID
                // generation, and clones share the same instance.
                if (m_eClass == null)
					m_eClass = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass(FAMILYFILESECLASSID, FAMILYFILESECLASSID, FAMILYFILESECLASSDISPLAYNAME, false, false, false, false, false, false, false, false, false, false);

                return m_eClass;
            }
        }

        public long EntityIterationId { get { return m_ID; } }
        public long EntityMasterId { get { return m_ID; } }
        public string EntityName { get { return FAMILYFILESECLASSDISPLAYNAME; } }
        public bool IsCloaked { get { return false; } }
        public Link LinkInfo { get { return null; } set { } } // stubs required by IEntity

        #endregion Entity

        #region ICloneable

        public object Clone()
        {
            // The clone keeps the ID, entity class and listeners, but its paging state and page
            // cache start fresh at page 1.
            return new FamilySearchResult(this.NavigationModel, this.FileIterationId, this.SearchClause)
            {
                m_ID = this.m_ID,
                m_eClass = this.m_eClass,
                FamilySearchCompleted = this.FamilySearchCompleted == null ? null : this.FamilySearchCompleted.Clone() as Action<FamilySearchResult>
            };
        }

        #endregion ICloneable

        #region Overrides

        public override bool Equals(object obj)
        {
            if (!(obj is FamilySearchResult))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return m_ID.GetHashCode();
        }

        #endregion

        #region IEntityImageProvider Members

        public Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.ImageInfo GetImage(Autodesk.DataManagement.Client.Framework.Currency.ShellIconSize size)
        {
            return new Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.ImageInfo("Family Search Results", Autodesk.Vault.EdmAddIn.Revit.Resources.Resources.BasicSearchSearched_16);
        }
        #endregion
    }
}
