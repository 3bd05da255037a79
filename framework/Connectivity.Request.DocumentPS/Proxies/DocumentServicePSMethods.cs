using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Request.DocumentPS.Proxies
{
    /// <summary> The document server's file-element (family type) search as the request layer makes it, on a connection. </summary>
    public static class DocumentServicePSMethods
    {
        /// <summary> A page of the elements matching the clause, from the bookmark (moved past the page); the total found. </summary>
        public static FileElement[] FindFileElementsBySearchClause(Connection connection, FESearchClause searchClause, ref int bookmark, out int totalHits, SrchCond[] fileConditions, long[] fileIterationIds)
        {
            return connection.WebServiceManager.DocumentServiceExtensions.FindFileElementsBySearchClause(searchClause, fileConditions, fileIterationIds, ref bookmark, out totalHits);
        }

        /// <summary> The facet sets of the elements matching the clause. </summary>
        public static FacetSet[] FindFileElementFacetSetsBySearchClause(Connection connection, FESearchClause searchClause, FacetSetFilter filter, bool computeFacetValues, SrchCond[] fileConditions, long[] fileIterationIds)
        {
            return connection.WebServiceManager.DocumentServiceExtensions.FindFileElementFacetSetsBySearchClause(searchClause, filter, computeFacetValues, fileConditions, fileIterationIds);
        }
    }
}
