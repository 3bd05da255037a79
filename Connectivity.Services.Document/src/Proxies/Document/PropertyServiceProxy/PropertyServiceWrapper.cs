/*
 * Exposes property-definition operations (listing, adding, updating, deleting, enabling and cache
 * clearing, plus reading property values and compliance failures) as instance methods that forward
 * to the static PropertyServiceMethods calls. Every method takes the same two steps. It first
 * calls BeginCall on the proxy info with a null sender and empty event args. It then reads that
 * object's SecurityContext and passes it as the first argument of the forwarded call. The shown
 * methods return the forwarded results without converting them, and keep no state apart from the
 * proxy info given at construction.
 */
using System;
using System.Web.Services.Protocols;
using Connectivity.Proxies.Utils;

namespace Connectivity.Proxies.Document.PropertyServiceProxy
{
    internal sealed class PropertyServiceWrapper :
        AspectOrientedBaseClass
    {
        /// <summary>
        /// Set once by the constructor. Every method reads SecurityContext from it afresh on each
        /// call rather than caching the context, so a context replaced on this object is used by
        /// the next call.
        /// </summary>
        private CommonProxyInfo m_proxyInfo;

        /// <summary>
        /// The proxy info is stored as given. A null value is not rejected here and would surface
        /// at the first BeginCall in any method.
        /// </summary>
        public PropertyServiceWrapper(CommonProxyInfo proxyInfo) : base()
        {
            m_proxyInfo = proxyInfo;
        }
    
       public PropDefInfo[] GetAllPropertyDefinitions(string entityName)
       {
            // BeginCall runs before the SecurityContext argument on the next line is evaluated.
            // Every method below repeats this order.
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            // The third argument is always null here, so callers of this wrapper have no way to
            // supply it.
            PropDefInfo[] __retVal = PropertyServiceMethods.GetPropertyDefinitionInfos( m_proxyInfo.SecurityContext, entityName, null );
            return(__retVal);
       }

       public AssocPropDefInfo[] GetAllAssociationPropertyDefinitionInfos()
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            // Takes no entity name, unlike GetAllPropertyDefinitions; only the security context is
            // forwarded.
            AssocPropDefInfo[] __retVal = PropertyServiceMethods.GetAllAssociationPropertyDefinitionInfos(m_proxyInfo.SecurityContext);
            return(__retVal);
       }

       /// <summary>
       /// The nine arguments are forwarded in the same order, with the security context prepended.
       /// Arrays, including null ones, are passed through as given.
       /// </summary>
       public PropDefInfo AddPropertyDefinition(string displayName, DataType dataType, bool isBasicSearchEnabled, bool isActive, object defaultValue, string[] mappedEntityClassIds, EntClassCtntSrcPropCfg[] entityClassCtntSrcPropDefs, PropConstr[] baseConstraints, object[] listValues)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.AddPropertyDefinition( m_proxyInfo.SecurityContext, displayName, dataType, isBasicSearchEnabled, isActive, defaultValue, mappedEntityClassIds, entityClassCtntSrcPropDefs, baseConstraints, listValues);
       }

       public AssocPropDefInfo AddAssociationPropertyDefinition(string displayName, DataType dataType, bool isActive, object defaultValue, object[] listValues)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.AddAssociationPropertyDefinition(m_proxyInfo.SecurityContext, displayName, dataType, isActive, defaultValue, listValues);
       }

       /// <summary>
       /// Returns nothing. The restrictions for the same id array can be queried first with
       /// GetDeletePropertyDefinitionsRestrictions.
       /// </summary>
       public void DeletePropertyDefinitions(long[] propertyDefIds)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            PropertyServiceMethods.DeletePropertyDefinitions( m_proxyInfo.SecurityContext, propertyDefIds);
       }

       public PropRestric[] GetDeletePropertyDefinitionsRestrictions(long[] propertyDefIds)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.GetDeletePropertyDefinitionsRestrictions(m_proxyInfo.SecurityContext, propertyDefIds);
       }

       public void DeleteAssociationPropertyDefinitions(long[] propertyDefIds)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            PropertyServiceMethods.DeleteAssociationPropertyDefinitions(m_proxyInfo.SecurityContext, propertyDefIds);
       }

       /// <summary>
       /// Forwards the whole PropDefInfo and returns whatever object the forwarded call yields, not
       /// the argument instance.
       /// </summary>
       public PropDefInfo UpdatePropertyDefinitionInfo(PropDefInfo propDefInfo)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.UpdatePropertyDefinitionInfo(m_proxyInfo.SecurityContext, propDefInfo);
       }

       public AssocPropDefInfo UpdateAssociationPropertyDefinitionInfo(AssocPropDefInfo propDefInfo)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.UpdateAssociationPropertyDefinitionInfo(m_proxyInfo.SecurityContext, propDefInfo);
       }

       public PropDefInfo UpdateSystemPropertyDefinition(long propertyDefId, string displayName, bool isBasicSearchEnabled, EntClassCtntSrcPropCfg[] entityClassCtntSrcPropCfg, PropConstr[] constraints)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.UpdateSystemPropertyDefinition(m_proxyInfo.SecurityContext, propertyDefId, displayName, isBasicSearchEnabled, entityClassCtntSrcPropCfg, constraints);
       }

       /// <summary>
       /// Returns PropDef rather than PropDefInfo, despite the method name, because that is the
       /// type the forwarded call yields.
       /// </summary>
       public PropDef[] GetPropertyDefinitionInfosMappedToContentSourcePropertyDefinitions(long contentSourceId, string moniker)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.GetPropertyDefinitionInfosMappedToContentSourcePropertyDefinitions( m_proxyInfo.SecurityContext, contentSourceId, moniker);
       }

       /// <summary>
       /// The single enable flag applies to every id in propIds, so enabling some definitions and
       /// disabling others takes two calls.
       /// </summary>
       public void EnablePropertyDefinitions(long[] propIds, bool enable)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            PropertyServiceMethods.EnablePropertyDefinitions( m_proxyInfo.SecurityContext, propIds, enable);
       }

       public void EnableBasicSearchForPropertyDefinitions(long[] propIds, bool enable)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            PropertyServiceMethods.EnableBasicSearchForPropertyDefinitions( m_proxyInfo.SecurityContext, propIds, enable);
       }

       /// <summary>
       /// Only the security context is forwarded; the call takes no ids.
       /// </summary>
       public void ClearPropertyCache()
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            PropertyServiceMethods.ClearPropertyCache( m_proxyInfo.SecurityContext);            
       }

       public PropInst[] GetProperties(string entityClassName, long[] entityIds, long[] propertyDefIds)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.GetProperties( m_proxyInfo.SecurityContext, entityClassName, entityIds, propertyDefIds);
       }

       public PropInst[] GetAllProperties(string entityClassName,  long[] entityIds)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.GetAllProperties( m_proxyInfo.SecurityContext, entityClassName, entityIds);
       }

       /// <summary>
       /// The six arrays are forwarded unchanged; this wrapper does not compare their lengths.
       /// </summary>
       public void UpdateContentSourcePropertyDefinitionMappingPriorities(string[] entClassIds, long[] propDefIds, long[] ctntSrcIds, string[] ctntSrcPropDefMonikers, MappingDirection[] mapDirs, int[] priorities)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            PropertyServiceMethods.UpdateContentSourcePropertyDefinitionMappingPriorities( m_proxyInfo.SecurityContext, entClassIds, propDefIds, ctntSrcIds, ctntSrcPropDefMonikers, mapDirs, priorities);
       }

       public void ClearAssociationPropertyCache()
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            PropertyServiceMethods.ClearAssociationPropertyCache( m_proxyInfo.SecurityContext);
       }

       /// <summary>
       /// omitResultsWhenCompliancePending is passed straight through; the wrapper does no
       /// filtering of its own on the returned failures.
       /// </summary>
       public PropCompFail[] GetAllPropertyComplianceFailures(string entityClassName,  long[] entityIds, bool omitResultsWhenCompliancePending)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.GetAllPropertyComplianceFailures( m_proxyInfo.SecurityContext, entityClassName, entityIds, omitResultsWhenCompliancePending);
       }

       /// <summary>
       /// Forwards to PropertyServiceMethods.GetSystemNamesByTriplicates, whose name differs from
       /// this method's, so a search for callers of one name will not find the other.
       /// </summary>
       public TripleSysNamePair[] FindNewPropDefSystemNamesByOldTriplicates(string[] oldTriplicates)
       {
            m_proxyInfo.BeginCall(null, EventArgs.Empty);
            return PropertyServiceMethods.GetSystemNamesByTriplicates( m_proxyInfo.SecurityContext, oldTriplicates);
       }

    }
}
