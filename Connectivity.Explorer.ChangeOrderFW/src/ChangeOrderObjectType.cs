using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

// Vault object reference
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

// Explorer object reference
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Item;
using Connectivity.Explorer.Admin;
using Guid = System.Guid;

// Connectivity Request object reference
using Connectivity.Common;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.ClientShared.Doc.Presentation.API;
using Connectivity.Application.VaultBase;
using ShortcutMgr = Connectivity.Explorer.Framework.ShortcutMgr;
using SearchCondition = Connectivity.Request.Foundation.Currency.SearchCondition;
using ChangeOrder = Connectivity.Services.ChangeOrder.ChangeOrder;
using DevExpress.XtraBars;

// Connectivity Services
using Connectivity.Services.ChangeOrder;
using SearchType = Connectivity.Request.Foundation.Currency.SearchType;
using IndexingStatus = Connectivity.Request.Foundation.Currency.IndexingStatus;


namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>ExplorerObjectTypeProvider implementation for the Change Orders Object Type</summary>
    public class ChangeOrderObjectType : IExplorerObjectType, ISearchProvider, IObjectResolver, Connectivity.Explorer.Framework.IAutomationHandler
    {
        // view provider associated with the dynamic type

        private IViewProvider m_viewProvider = null;
        public const string ECO_AUTOMATION_HANDLER = "ECO";
        private ArrayList m_cachedResults = new ArrayList();


        /// <summary>
        /// Registers this instance under the "ECO" automation key, so each construction replaces or
        /// adds a handler; automation requests with that key reach Execute below.
        /// </summary>
        public ChangeOrderObjectType()
        {
            AutomationOperations.RegisterHandler(ECO_AUTOMATION_HANDLER, this);
        }

        public override Type Type
        {
            get
            {
                return typeof(ChangeOrderExplorerObject);
            }
        }
                
        public override ImageInfo DefaultImageInfo
        {
            get
            {
                return FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.COIcon16);
            }
        }

        public override ISearchProvider SearchProvider
        {
            get { return this; }
        }

        /// <summary>
        /// One preview view provider is built lazily and then reused for every instance; the
        /// instance argument is never read, so all change orders share the same preview control.
        /// </summary>
        public override IViewProvider PreviewViewProvider(IExplorerObject instance)
        {
            if (m_viewProvider == null)
            {
                IExplorerControl control = new COPreviewTabControl();

                // the preview control is a tab control, so the view provider is not docked at the top.
                m_viewProvider = new ViewProvider(control, false);                
            }

            return m_viewProvider;
        }

        public override IObjectResolver ObjectResolver { get { return this; } }

        public static string COObjectTypeName
        {
            get
            {
                return Resource.IDS_CHANGE_ORDERS_TYPE_NAME;
            }
        }

        public string Name
        {
            get
            {
                return Resource.IDS_CHANGE_ORDERS_TYPE_NAME;
            }
        }

        /// <summary>
        /// Translates the grid's search conditions into change order service conditions, then runs
        /// a single server search. The out values are set to defaults first so that every early
        /// return still leaves them assigned.
        /// </summary>
        public IList<IExplorerObject> Search(SearchData searchData, GridPageController.PageContext context, out string resultBookmark, out int totalRowCount, out IndexingStatus indexingStatus, out int numRestrictedObjects)
        {

            // The cached provider may be null; the loop below dereferences it whenever a condition
            // has a property key.
            ChangeOrderObjectTypePropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject)) as ChangeOrderObjectTypePropertyProvider;

            resultBookmark = string.Empty;
            totalRowCount = 0;
            indexingStatus = IndexingStatus.None;
            numRestrictedObjects = 0;           // unused

            SearchParameters searchParameters = searchData.m_searchParameters;

            List<SearchCondition> conditions = searchParameters.GetServerConditions();
            // The service is always given at least one condition. With no user condition, a
            // HasValue test with no property stands in, so an empty search lists every change
            // order.
            if (conditions.Count == 0)
            {
                // add a default condition
                SearchCondition cond = new SearchCondition(null, SearchType.HasValue, string.Empty);
                conditions.Add(cond);
            }

            List<Connectivity.Services.ChangeOrder.SearchCondition> condList = new List<Connectivity.Services.ChangeOrder.SearchCondition>(conditions.Count);

            // this is dirty, but hacky way to determine the users search condition.
            // first, lets process the conditions.
            for (int i = 0; i < conditions.Count; ++i)
            {
                //find a search condition
                SearchCondition cond = conditions[i] as SearchCondition;
                //make a new search condition for bis services
                Services.ChangeOrder.SearchCondition condition = new Services.ChangeOrder.SearchCondition();
                // The operator is passed as the numeric value of the request-side SearchType, so
                // the two enums must keep matching values.
                condition.SearchOperator = (int)cond.Type;
                //nullify property definition
                Connectivity.Request.Foundation.Currency.PropertyDefinition propDef = null;
                //If there is actually a property key, go get the property definition
                if (cond.PropertyKey != null && provider.PropertyList != null)
                {
                    // Keys missing from the active CO definitions leave propDef null and fall
                    // through to the branch below.
                    provider.PropertyList.TryGetValue(cond.PropertyKey, out propDef);
                }
                // An unknown property is treated as a search across all properties with definition
                // id 0, except in the two cases handled first.
                if (propDef == null)
                {
                    //if its an obsolete property, skip it for change order conditions
                    if (searchParameters.IgnoreObsolete && string.Equals(cond.PropertyKey, "Obsolete", StringComparison.OrdinalIgnoreCase))
                    {
                        // The Obsolete flag is dropped only when the search asks to ignore
                        // obsolete objects; change orders carry no such definition.
                        continue;
                    }
                    // if we're doing a multi-search with property keys other than we didn't get a property then we can 
                    // just return as no search parameters are based on these types of objects.
                    //First make sure that we've got the right instance of the property provider
                    if (searchData.m_searchParameters.PropertyProvider is MultiPropertyProvider
                        && cond.PropertyKey != null && cond.PropertyKey != string.Empty)
                    {
                        //special condition where we do not actually return anything, because
                        //there is a property that does not exist in the item properties.
                        return new List<IExplorerObject>();
                    }
                    //initialize the prop search type and prop def id. Prop search type isn't in the
                    //old condition structure
                    condition.PropSearchType = Connectivity.Services.ChangeOrder.SearchCondition.PropertySearchType.All;
                    condition.PropertyDefinitionID = 0;
                }
                else
                {
                    //use the prop def id.
                    condition.PropertyDefinitionID = propDef.Id;
                }
                // A null value leaves SearchText at the service condition's default.
                if (cond.Value != null)
                {
                    condition.SearchText = cond.Value;
                }
                //add the search condition to the collection to be passed to bis services
                condList.Add(condition);
            }

            bool masterShopSelected = false;
            // Searching is limited to the change order master node, or to the vault root when
            // subfolders are included. The && binds tighter than ||, so the subfolder flag applies
            // only to the Vault case.
            foreach (LocationContext contextEntry in searchParameters.Locations)
            {
                if (contextEntry.GetExplorerObject(true) is COMaster || contextEntry.GetExplorerObject(true) is Vault && searchParameters.SearchSubfolders)
                {
                    masterShopSelected = true;
                    break;
                }
            }

            // only search if we're in a master shop or a choose shop with subfolder search specified.
            if (!masterShopSelected)
            {
                // The conditions are built before this check, so an unrelated location still costs
                // the translation pass but never a server call.
                return new List<IExplorerObject>();
            }

            List<Services.ChangeOrder.ChangeOrder> changeOrders = null;

            // Paging goes through the bookmark: context.Bookmark resumes a previous page and
            // resultBookmark hands back the next one.
            changeOrders = COServices.Instance.GetChangeOrdersByPropertySearchConditions(ConnectionManager.Instance.Connection, condList, context.InitialGridSort, context.Bookmark, out resultBookmark, out totalRowCount, out indexingStatus);

            // A successful search shows the user can read change orders; this flag is cached for
            // enabling UI elsewhere.
            ItemCOUIEnablementCache.Instance.UserHasChangeOrderAccess = true;

            // A null result from the service yields an empty list.
            List<IExplorerObject> retVal = new List<IExplorerObject>(changeOrders == null ? 0 : changeOrders.Count);

            if (changeOrders != null)
            {
                foreach (Services.ChangeOrder.ChangeOrder co in changeOrders)
                {
                    retVal.Add(new ChangeOrderExplorerObject(co));
                }
            }


            return retVal;

        }

        #region ISearchProvider members
        public string SearchTypeName
        {
            get
            {
                return Name;
            }
        }

        public bool HasCapability(ESearchCapabilities capability)
        {
            return false;
        }

        public List<IExplorerTreenode> GetDefaultSearchLocations()
        {
            List<IExplorerTreenode> locations = new List<IExplorerTreenode>();

            // we only return ECO Master shop as default search location since that's the ECO Explorer.
            locations.Add(new COMaster());
            return locations;
        }


        #endregion
        #region IObjectResolver members
        /// <summary>
        /// The scheme keeps its trailing colon for prefix matching and string building; URISchemes
        /// reports it without the colon.
        /// </summary>
        private readonly string URIscheme = "vaultCOnumber:";

        public string[] URISchemes
        {
            get
            {
                return new string[] { URIscheme.TrimEnd(':') };
            }
        }

        /// <summary>
        /// Returns null for a foreign scheme or for any failure, including an unknown number,
        /// because every exception is swallowed.
        /// </summary>
        public IExplorerObject ResolveObject(string uri)
        {
            try
            {
                if (uri.StartsWith(URIscheme))
                {
                    // Everything after the prefix is taken as the number, e.g.
                    // "vaultCOnumber:CO-7" looks up "CO-7".
                    ChangeOrder co = COServices.Instance.GetChangeOrderByNumber(ConnectionManager.Instance.Connection, uri.Substring(this.URIscheme.Length));

                    //if there arent' any attachments, sync down the latest
                    if (co.ItemIterationIds.Count == 0)
                    {
                        ChangeOrder latestCO = ChangeOrderMgr.Instance.SyncToLatest(co);
                        co.ItemIterationIds = latestCO.ItemIterationIds;
                    }
                    return new ChangeOrderExplorerObject(co);
                }
            }
            catch
            {
            }

            return null;
        }

        public string GetObjectURI(IExplorerObject current, IExplorerObject container)
        {
            ChangeOrderExplorerObject co = current as ChangeOrderExplorerObject;
            if (co == null)
            {
                throw new ApplicationException("Invalid object type");
            }
            // Forms the counterpart of ResolveObject, so a URI built here resolves back by number.
            return URIscheme + co.ChangeOrder.Number;
        }

        public string GetObjectImageMetaData(IExplorerObject current, IExplorerObject container)
        {
            return string.Empty;
        }

        public ImageInfo ResolveObjectImage(string uri, string metaData)
        {
            return FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.COIcon16);
        }


        #endregion

        #region IAutomationHandler Implementation

        /// <summary>
        /// Opens the master change order page with the requested change order selected; the
        /// selection goes through the same URI resolution as links.
        /// </summary>
        public void Execute(AutomationOperation operation)
        {
            // Intialize locationContext to master change order page
            LocationContext locContext = new LocationContext(new COMaster());

            // Set the ECO view
            LocationContext viewContext = new LocationContext();
            // ObjectID is treated as a change order number, not a database id, because
            // ResolveObject looks it up by number.
            viewContext.URI = this.URIscheme + operation.ObjectID;

            ShortcutMgr.Shortcut shortCut = new ShortcutMgr.Shortcut();
            // add selection for the ECO

            shortCut.ViewContext = viewContext;

            shortCut.NavigationContext = locContext;
            //if the eco was not found through selection
            if (!shortCut.Select(null, false))
            {
                //show the message
                string errorCaption = Resource.IDS_Null_ECO_Found_Caption;

                // This is an unexpected error, we need to display to the user.
                string errorMessage = string.Format(Resource.IDS_Null_ECO_Found_Message, operation.ObjectID);

                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(errorMessage, errorCaption);
            }
        }

        /// <summary>
        /// Delegates to the cached property provider and does nothing if that provider isn't
        /// registered, so the review status stays as it was.
        /// </summary>
        public void UpdateReviewStatus(ChangeOrder co)
        {
            // Book co's review status
            ChangeOrderObjectTypePropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject)) as ChangeOrderObjectTypePropertyProvider;
            if (provider != null)
            {
                provider.UpdateReviewStatus(co);
            }
        }

        #endregion
    }
}
