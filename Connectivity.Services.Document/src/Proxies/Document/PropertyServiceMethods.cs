/*
 * Static wrappers that run property-definition and property-instance operations on a remote
 * property web service. Each wrapper builds a fresh proxy through GetService, which points it at
 * the security context's remote host, sets its timeout and attaches a new security header. The
 * proxy is then wrapped in a SyncWebService, and CallMethod is given the remote operation name and
 * an object array whose order must match that operation's parameters. Results come back as object
 * and are cast to the expected proxy type. No proxy or wrapper is kept between calls, so wrappers
 * share no state.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;
using System.Xml.Serialization;

using Connectivity.Proxies.Utils;
using Connectivity.Proxies.Document.PropertyServiceProxy;

namespace Connectivity.Proxies.Document
{
	using _PropSvc=PropertyServiceProxy.PropertyService;

	/// <summary>
	/// Has no fields and only static members, so callers never create an instance.
	/// </summary>
	public  class PropertyServiceMethods
	{

		/// <summary>
		/// Builds a ready-to-call proxy for one request. The proxy's default URL keeps its path,
		/// but its host is replaced with secCtxt.RemoteHost. The timeout goes through
		/// SecurityUtilities so a configured value can replace the proxy default. A new
		/// SecurityHeader is assigned before UpdateSecurityHeaderValue is called, so each proxy
		/// starts from its own header rather than sharing one.
		/// </summary>
		public static _PropSvc GetService( SecurityContext secCtxt )
		{
			_PropSvc svc = new _PropSvc( secCtxt );
            svc.Url = SecurityUtilities.AdjustWebMethodUrlHostName( svc.Url, secCtxt.RemoteHost );
			svc.Timeout = SecurityUtilities.GetWebMethodTimeout(svc.Timeout);
			svc.SecurityHeaderValue = new SecurityHeader();                
			svc.UpdateSecurityHeaderValue();
			return svc;
		}
		/// <summary>
		/// Creates a new wrapper on every call, and nothing caches it; operations are then invoked
		/// by name through CallMethod.
		/// </summary>
		public static SyncWebService GetSyncService(_PropSvc wse)
		{return new SyncWebService(wse);}
	
		/// <summary>
		/// Unlike GetService, this uses no security context and sets no header or timeout; it only
		/// redirects the default URL to the given host before calling Discover.
		/// </summary>
		public static void Discover(string host)
		{
			PropertyServiceProxy.PropertyService svc = new PropertyServiceProxy.PropertyService();
            svc.Url = SecurityUtilities.AdjustWebMethodUrlHostName( svc.Url , host );
			svc.Discover();
		}
        // PropDefOperation
		public static PropertyServiceProxy.PropDefInfo AddPropertyDefinition( SecurityContext secCtxt, System.String displayName, PropertyServiceProxy.DataType dataType, System.Boolean isBasicSearchEnabled, System.Boolean isActive, System.Object defaultValue, System.String[] mappedEntityClassIds, PropertyServiceProxy.EntClassCtntSrcPropCfg[] entityClassCtntSrcPropCfg, PropertyServiceProxy.PropConstr[] baseConstraints, System.Object[] listValues )
		{
			_PropSvc svc = GetService( secCtxt );
			// Array order must match the remote AddPropertyDefinition parameters, e.g. displayName
			// is element 0 and listValues element 8. A null result casts to null; a result of
			// another type throws InvalidCastException.
			return (PropertyServiceProxy.PropDefInfo) GetSyncService(svc).CallMethod("AddPropertyDefinition", new System.Object[]{displayName, dataType, isBasicSearchEnabled, isActive, defaultValue, mappedEntityClassIds, entityClassCtntSrcPropCfg, baseConstraints, listValues });
		}
        
        // AssocPropDefOperation
		public static PropertyServiceProxy.AssocPropDefInfo AddAssociationPropertyDefinition( SecurityContext secCtxt, System.String displayName, PropertyServiceProxy.DataType dataType, System.Boolean isActive, System.Object defaultValue, System.Object[] listValues )
		{
			_PropSvc svc = GetService( secCtxt );
			return (PropertyServiceProxy.AssocPropDefInfo) GetSyncService(svc).CallMethod("AddAssociationPropertyDefinition", new System.Object[]{displayName, dataType, isActive, defaultValue, listValues });
		}
        
        // PropDefOperation
		public static void DeletePropertyDefinitions( SecurityContext secCtxt, System.Int64[] propertyDefIds )
		{
			_PropSvc svc = GetService( secCtxt );
			// The return value is ignored. Any exception from CallMethod is not caught here, so it
			// reaches the caller.
			GetSyncService(svc).CallMethod("DeletePropertyDefinitions", new System.Object[]{propertyDefIds });
			return;
		}
        
        // PropDefOperation
		public static PropertyServiceProxy.PropRestric[] GetDeletePropertyDefinitionsRestrictions( SecurityContext secCtxt, System.Int64[] propertyDefIds )
		{
			_PropSvc svc = GetService( secCtxt );
			return (PropertyServiceProxy.PropRestric[]) GetSyncService(svc).CallMethod("GetDeletePropertyDefinitionsRestrictions", new System.Object[]{propertyDefIds });
		}
        
        // AssocPropDefOperation
		public static void DeleteAssociationPropertyDefinitions( SecurityContext secCtxt, System.Int64[] propertyDefIds )
		{
			_PropSvc svc = GetService( secCtxt );
			GetSyncService(svc).CallMethod("DeleteAssociationPropertyDefinitions", new System.Object[]{propertyDefIds });
			return;
		}
        // PropDefOperation
		public static PropertyServiceProxy.PropDefInfo[] GetPropertyDefinitionInfos( SecurityContext secCtxt, System.String entityClassName, System.Int64[] propDefId )
		{
			_PropSvc svc = GetService( secCtxt );
			// The remote operation is GetPropertyDefinitionInfosByEntityClassId, not the wrapper's
			// name, and entityClassName is sent as its first argument.
			return (PropertyServiceProxy.PropDefInfo[]) GetSyncService(svc).CallMethod("GetPropertyDefinitionInfosByEntityClassId", new System.Object[]{entityClassName, propDefId });
		}

        // AssocPropDefOperation
		public static PropertyServiceProxy.AssocPropDefInfo[] GetAllAssociationPropertyDefinitionInfos( SecurityContext secCtxt )
		{
			_PropSvc svc = GetService( secCtxt );
			// Uses the CallMethod overload that takes only a name, with no argument array, as the
			// wrappers for parameterless operations do.
			return (PropertyServiceProxy.AssocPropDefInfo[]) GetSyncService(svc).CallMethod("GetAllAssociationPropertyDefinitionInfos");
		}
        
        // PropDefOperation
		public static PropertyServiceProxy.PropDefInfo UpdatePropertyDefinition( SecurityContext secCtxt, System.Int64 propertyDefId, System.String displayName, System.Boolean isBasicSearchEnabled, System.Boolean isActive, System.Object defaultValue, System.String[] mappedEntityClassIds )
		{
			_PropSvc svc = GetService( secCtxt );
			return (PropertyServiceProxy.PropDefInfo) GetSyncService(svc).CallMethod("UpdatePropertyDefinition", new System.Object[]{propertyDefId, displayName, isBasicSearchEnabled, isActive, defaultValue, mappedEntityClassIds });
		}
        
        // PropDefOperation
		public static PropertyServiceProxy.PropDefInfo UpdatePropertyDefinitionInfo( SecurityContext secCtxt, PropertyServiceProxy.PropDefInfo propDefInfo )
		{
			_PropSvc svc = GetService( secCtxt );
            
			// Splits propDefInfo into four separate arguments rather than sending the object
			// itself. If propDefInfo is null, a NullReferenceException is thrown here after the
			// proxy is built but before CallMethod runs.
			return (PropertyServiceProxy.PropDefInfo) GetSyncService(svc).CallMethod("UpdatePropertyDefinitionInfo" , 
				new System.Object[]{ 
									propDefInfo.PropDef , 
									propDefInfo.EntClassCtntSrcPropCfgArray , 
									propDefInfo.PropConstrArray ,
									propDefInfo.ListValArray });
		}

        // AssocPropDefOperation
        public static AssocPropDefInfo UpdateAssociationPropertyDefinitionInfo(SecurityContext secCtxt, PropertyServiceProxy.AssocPropDefInfo propDefInfo)
		{
			_PropSvc svc = GetService( secCtxt );
            
			// Only PropDef and ListValArray are sent; any other data on propDefInfo is not passed
			// to the operation.
			return (PropertyServiceProxy.AssocPropDefInfo) GetSyncService(svc).CallMethod("UpdateAssociationPropertyDefinitionInfo" , 
				new System.Object[]{ 
									propDefInfo.PropDef ,
									propDefInfo.ListValArray });
		}

        // PropDefOperation
		public static PropertyServiceProxy.PropDefInfo UpdateSystemPropertyDefinition( SecurityContext secCtxt, System.Int64 propertyDefId, System.String displayName, System.Boolean isBasicSearchEnabled, PropertyServiceProxy.EntClassCtntSrcPropCfg[] entityClassCtntSrcPropCfg, PropertyServiceProxy.PropConstr[] constraints )
		{
			_PropSvc svc = GetService( secCtxt );
			return (PropertyServiceProxy.PropDefInfo) GetSyncService(svc).CallMethod("UpdateSystemPropertyDefinition", new System.Object[]{propertyDefId, displayName, isBasicSearchEnabled, entityClassCtntSrcPropCfg, constraints });
		}
        
        // PropDefOperation
		public static void UpdateContentSourcePropertyDefinitionMappingPriorities( SecurityContext secCtxt, System.String[] entClassIds, System.Int64[] propDefIds, System.Int64[] ctntSrcIds, System.String[] ctntSrcPropDefMonikers, PropertyServiceProxy.MappingDirection[] mapDirs, System.Int32[] priorities )
		{
			_PropSvc svc = GetService( secCtxt );
			// The six arrays are passed as they are. No length or null check is made here, so any
			// consistency between them is left to the remote operation.
			GetSyncService(svc).CallMethod("UpdateContentSourcePropertyDefinitionMappingPriorities", new System.Object[]{entClassIds, propDefIds, ctntSrcIds, ctntSrcPropDefMonikers, mapDirs, priorities });
			return;
		}
        
        // PropDefOperation
		public static void EnablePropertyDefinitions( SecurityContext secCtxt, System.Int64[] propIds, System.Boolean enable )
		{
			_PropSvc svc = GetService( secCtxt );
			GetSyncService(svc).CallMethod("EnablePropertyDefinitions", new System.Object[]{propIds, enable });
			return;
		}
        
        // PropDefOperation
		public static void EnableBasicSearchForPropertyDefinitions( SecurityContext secCtxt, System.Int64[] propIds, System.Boolean enable )
		{
			_PropSvc svc = GetService( secCtxt );
			GetSyncService(svc).CallMethod("EnableBasicSearchForPropertyDefinitions", new System.Object[]{propIds, enable });
			return;
		}
        
        // PropDefOperation
        public static PropertyServiceProxy.PropDef[] FindEntityClassPropertyDefinitionsBySystemNames(SecurityContext secCtxt, System.String[] systemNames, System.String entityClassName)
		{
			_PropSvc svc = GetService( secCtxt );
			// The argument order is the reverse of the wrapper's parameters: entityClassName is
			// element 0 and systemNames element 1. The remote name is
			// FindPropertyDefinitionsBySystemNames.
			return (PropertyServiceProxy.PropDef[]) GetSyncService(svc).CallMethod("FindPropertyDefinitionsBySystemNames", new System.Object[]{entityClassName, systemNames });
		}

        // PropDefOperation
		public static PropertyServiceProxy.TripleSysNamePair[] GetSystemNamesByTriplicates( SecurityContext secCtxt, System.String[] oldTriplicates )
		{
			_PropSvc svc = GetService( secCtxt );
			return (PropertyServiceProxy.TripleSysNamePair[]) GetSyncService(svc).CallMethod("GetSystemNamesByTriplicates", new System.Object[]{oldTriplicates });
		}
        
        // PropDefOperation
		public static PropertyServiceProxy.TripleSysNamePair[] GetAllTripleSysNamePairs( SecurityContext secCtxt )
		{
			_PropSvc svc = GetService( secCtxt );
			return (PropertyServiceProxy.TripleSysNamePair[]) GetSyncService(svc).CallMethod("GetAllTripleSysNamePairs");
		}
       
        // PropDefOperation
		public static PropertyServiceProxy.PropDef[] GetPropertyDefinitionInfosMappedToContentSourcePropertyDefinitions( SecurityContext secCtxt, System.Int64 contentSourceId, System.String moniker )
		{
			_PropSvc svc = GetService( secCtxt );
			// Despite the wrapper's name, this calls
			// GetPropertyDefinitionsByContentSourceIdAndMoniker, and the result is cast to
			// PropDef[], not an info type.
			return (PropertyServiceProxy.PropDef[]) GetSyncService(svc).CallMethod("GetPropertyDefinitionsByContentSourceIdAndMoniker", new System.Object[]{contentSourceId, moniker });
		}
        // PropInstOperation
		public static PropertyServiceProxy.PropInst[] GetProperties( SecurityContext secCtxt, System.String entityClassName, System.Int64[] entityIds, System.Int64[] propertyDefIds)
		{
			_PropSvc svc = GetService( secCtxt );
			return (PropertyServiceProxy.PropInst[]) GetSyncService(svc).CallMethod("GetProperties", new System.Object[]{entityClassName, entityIds, propertyDefIds });
		}

        // PropInstOperation
		public static PropertyServiceProxy.PropInst[] GetAllProperties( SecurityContext secCtxt, System.String entityClassName, System.Int64[] entityIds)
		{
			_PropSvc svc = GetService( secCtxt );
			// Unlike GetProperties, this sends no property-definition ids and calls the remote
			// GetPropertiesByEntityIds instead.
			return (PropertyServiceProxy.PropInst[]) GetSyncService(svc).CallMethod("GetPropertiesByEntityIds", new System.Object[]{entityClassName, entityIds });
		}
        
        // PropInstOperation
        public static void ClearPropertyCache(SecurityContext secCtxt)
		{
			_PropSvc svc = GetService( secCtxt );
			GetSyncService(svc).CallMethod("ClearPropertyCache");
			return;
		}

        // AssocPropertyOperation
        public static void ClearAssociationPropertyCache(SecurityContext secCtxt)
		{
			_PropSvc svc = GetService( secCtxt );
			GetSyncService(svc).CallMethod("ClearAssociationPropertyCache");
			return;
		}

        
        
        public static PropertyServiceProxy.PropCompFail[] GetAllPropertyComplianceFailures( SecurityContext secCtxt, System.String entityClassName, System.Int64[] entityIds, System.Boolean omitResultsWhenCompliancePending )
		{
			_PropSvc svc = GetService( secCtxt );
			// Calls the remote GetPropertyComplianceFailuresByMasterIds, with entityIds sent as
			// its id array and the omit flag as the third argument.
			return (PropertyServiceProxy.PropCompFail[]) GetSyncService(svc).CallMethod("GetPropertyComplianceFailuresByMasterIds", new System.Object[]{entityClassName, entityIds, omitResultsWhenCompliancePending });
		}
	}
}
