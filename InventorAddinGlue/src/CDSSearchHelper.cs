/*
 * Builds Vault duplicate-search requests from filter models, runs them through
 * DSSearchService.SearchDuplicates, and turns the hits into group and duplicate view models for
 * the front end. SearchAll sends a single query with the full result property set and returns the
 * built model. SearchGroups reads its filters from a native JSON string, sends the stored query
 * list, and returns the raw results. It can skip detail properties and accepts a cancellation
 * token. Both methods share GetConditionArrayFromFilters and GetSearchResultProperties. The
 * remaining helpers mark copies of a source, pick property definitions, read metadata and reset
 * file attributes.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xaml;
using System.Windows.Markup;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.ClientShared.Doc.API.Model;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using System.Windows.Input;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Threading;

internal partial class CDSSearchHelper {
	/// <summary>
	/// Queries that SearchGroups submits as one batch; their contents are copied into an array at
	/// call time.
	/// </summary>
	System.Collections.Generic.List<Autodesk.Connectivity.WebServices.DuplicateSearchQuery> m_SearchQuerys = new System.Collections.Generic.List<Autodesk.Connectivity.WebServices.DuplicateSearchQuery>();
	System.Collections.Generic.Dictionary<string,FileInfoModel> m_PartFiles = new System.Collections.Generic.Dictionary<string,FileInfoModel>();

/// <summary>
/// Options come from the filters: the same-material filter sets FetchSimilarMaterialAsSource, and
/// any advanced filters become search conditions. A status holding exceptions makes the method
/// throw instead of returning a model.
/// </summary>
public SearchResultModel SearchAll(Autodesk.Connectivity.WebServices.DuplicateSearchQuery query, [MarshalAs(UnmanagedType.U1)] bool bEnableReplaceAll, Filters filters)
{
    Connectivity.ClientShared.Doc.API.Model.DSApiStatus error = null;
    
    Autodesk.Connectivity.WebServices.DuplicateSearchOptions options = new Autodesk.Connectivity.WebServices.DuplicateSearchOptions();
    if (filters.CommonFilters.SameMaterialFilter)
    {
        options.FetchSimilarMaterialAsSource = true;
    }
    if (filters.AdvancedFilters.Count > 0) {
        options.ConditionsArray = GetConditionArrayFromFilters(filters).ToArray();// add conditions
    }

    // The connection comes from the ConnectionManager singleton; GetConditionArrayFromFilters
    // resolves property names through the same singleton.
    Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection _connection = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection;
    var _propDefs = GetSearchResultProperties(_connection);

	var _Query = new System.Collections.Generic.List<Autodesk.Connectivity.WebServices.DuplicateSearchQuery>();
    _Query.Add(query);
	
	
	// call service
    Connectivity.ClientShared.Doc.API.Model.DSSearchDupWrapper srchWrapper;
    error = null;

    srchWrapper = new Connectivity.ClientShared.Doc.API.Model.DSSearchDupWrapper(_Query.ToArray(), options, _propDefs);
    // A failed call is raised as the first exception its status holds.
    var queryResult = Connectivity.ClientShared.Doc.API.Services.DSSearchService.SearchDuplicates(_connection, srchWrapper, out error);
    if (error != null && error.Exceptions != null && error.Exceptions.Count > 0) {
        throw error.Exceptions[0];
    }

	// Building the result model to the front-end page
    var SearchResultModel = this.BuildSearchResultModelWithDupOnly(queryResult);

		
    return SearchResultModel;
}

/// <summary>
/// Looks up internal names for the master ids of all duplicates in the group. Each duplicate whose
/// name equals sourceInternalName gets IsCopyDesign set to true; the others keep their current
/// value, since the flag is never reset to false. For example, with source name X and three
/// duplicates mapped to X, Y and X, the first and third are marked.
/// </summary>
public void CheckDupFromSameSource(DuplicateGroupModel group, string sourceInternalName) {

    int index;
    DuplicateModel duplicate;

    var masterIdList = new System.Collections.Generic.List<long>();

    foreach (var item in group.Duplicates) {
        masterIdList.Add(item.MasterId);
    }

    var internalNames = GetInternalNames(masterIdList);

    for (index = 0; index < group.Duplicates.Count; index ++) {
        duplicate = group.Duplicates[index];
        
        if (sourceInternalName == internalNames[duplicate.MasterId]) {
            duplicate.IsCopyDesign = true;
        }
    }
}

/// <summary>
/// Produces one DuplicateModel per search hit. The hit's properties are routed by SystemName:
/// FolderPath builds the path, Thumbnail becomes an image data URI, and five display properties are
/// copied as name/value pairs. Other properties are ignored.
/// </summary>
public System.Collections.Generic.List<DuplicateModel>  BuildDuplicatesModel( Connectivity.ClientShared.Doc.API.Model.DSSearchResult dupSearchQueryResult) {

    Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyValue prop;
    var duplicates = new System.Collections.Generic.List<DuplicateModel>();
    DuplicateModel duplicate;
    Connectivity.ClientShared.Doc.API.Model.DSSearchHit dupItem;
    DuplicateCustomizeProperty tmpCustomizeProp;
    

    var dupItems = dupSearchQueryResult.SearchHits;


    foreach (var itm in dupItems) {
        dupItem = itm;

        string fullPath = null;
        string thumbnail = null;
        var customizeProperties = new System.Collections.Generic.List<DuplicateCustomizeProperty>();

        foreach (var itemProp in dupItem.Properties) {
            prop = itemProp;

            if (prop.PropertyDefinition.SystemName == "FolderPath") {
                fullPath = prop.Value.ToString();
            } else if (prop.PropertyDefinition.SystemName == "Thumbnail" && prop.Value != null) {
                // Assumes the Thumbnail value is a ThumbnailInfo; a null value is skipped and
                // leaves thumbnail null.
                var base64String = System.Convert.ToBase64String(((Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.ThumbnailInfo)(prop.Value)).Image);
                // Embeds the image as a data URI; for example, image bytes 0x42 0x4D give
                // data:image/bmp;base64,Qk0=.
                thumbnail = "data:image/bmp;base64," + base64String;
            } else if (prop.PropertyDefinition.SystemName == "PartNumber" || prop.PropertyDefinition.SystemName == "Description" || prop.PropertyDefinition.SystemName == "State" || prop.PropertyDefinition.SystemName == "Material" || prop.PropertyDefinition.SystemName == "CreateUserName") {
                tmpCustomizeProp = new DuplicateCustomizeProperty();
                tmpCustomizeProp.DisplayName = prop.PropertyDefinition.DisplayName;
                tmpCustomizeProp.Key = prop.PropertyDefinition.SystemName;
                // A null value becomes an empty string, so every listed property appears even when
                // unset.
                tmpCustomizeProp.Value = (prop.Value != null ? prop.Value.ToString() : "");
                customizeProperties.Add(tmpCustomizeProp);
            }
        }

        // For example, folder $/Designs and entity Bolt.ipt give $/Designs/Bolt.ipt; without a
        // FolderPath property, the null string concatenates as empty and gives /Bolt.ipt.
        fullPath = fullPath + "/" + dupItem.Entity.EntityName;

        duplicate = new DuplicateModel();
        duplicate.VersionId = dupItem.Entity.EntityIterationId;
        duplicate.MasterId = dupItem.Entity.EntityMasterId;
        duplicate.FileName = dupItem.Entity.EntityName;
        duplicate.FilePath = fullPath;
        duplicate.Thumbnail = thumbnail;
        duplicate.CheckInTime = dupItem.Entity.CheckInDate.ToString();
        duplicate.UsedCount = dupItem.UsedCount;
        // Always false in this builder.
        duplicate.IsStandarded = false;
        duplicate.CustomizeProperties = customizeProperties;

        duplicates.Add(duplicate);

    }
    return duplicates;
}
/// <summary>
/// Returns a model whose Groups list is always non-null, possibly empty when no result has hits.
/// </summary>
public SearchResultModel BuildSearchResultModelWithDupOnly( System.Collections.Generic.IEnumerable<Connectivity.ClientShared.Doc.API.Model.DSSearchResult> searchRlt)
{

    var retModel = new SearchResultModel();
    retModel.Groups = new System.Collections.Generic.List<DuplicateGroupModel>();

    foreach (var queryResult in searchRlt) {
        if (queryResult.HitCount < 1) {
            continue;
        }

        var duplicateGp = new DuplicateGroupModel();
        duplicateGp.Duplicates = this.BuildDuplicatesModel(queryResult);

        //empty duplicates group won't be add to the searchResult model
        retModel.Groups.Add(duplicateGp);
    }

    return retModel;

}

/// <summary>
/// Selects file property definitions by system name. This is the same set as
/// GetSearchResultProperties but without Thumbnail. A null dictionary yields an empty list.
/// </summary>
public System.Collections.Generic.List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition> GetSourceFilePropertyDefs(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection)
{
    var props = new System.Collections.Generic.List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition>();

    // get all "file" property definition
    Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinitionDictionary propDefs = connection.PropertyManager.GetPropertyDefinitions(
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClassIds.Files, 
                null,
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinitionFilter.IncludeAll);

    // get sourcefile properties.
    if (propDefs != null) {
        foreach (var propDef in propDefs.Values) {
            if (propDef.SystemName == "ClientFileName" || 
                propDef.SystemName == "FolderPath" || 
                propDef.SystemName == "CheckInDate" || 
                propDef.SystemName == "PartNumber" || 
                propDef.SystemName == "Description" || 
                propDef.SystemName == "State" || 
                propDef.SystemName == "Material" || 
                propDef.SystemName == "CreateUserName") 
            {
                props.Add(propDef);
            }
        }
    }

    return props;
}

/// <summary>
/// Depth first: subfolders are processed before this folder's files. Every file gets
/// FileAttributes.Normal, which clears flags such as ReadOnly and Hidden, while folder attributes
/// themselves are left unchanged.
/// </summary>
public void SetFileAttributeToNormal(System.IO.DirectoryInfo directoryInfo){
	int i;
	int i2;
	
	
    DirectoryInfo[] subDirectoryInfo = directoryInfo.GetDirectories();//子文件夹信息
	for (i2 = 0; i2 < subDirectoryInfo.Length; i2++) {
        SetFileAttributeToNormal(subDirectoryInfo[i2]);
    }
    //文件处理
    FileInfo[] fileInfo = directoryInfo.GetFiles();

    for (i = 0; i < fileInfo.Length; i++)
    {
        fileInfo[i].Attributes = FileAttributes.Normal;
    }

}

/// <summary>
/// Flattens every server condition of every advanced filter into one SrchCond each, in filter
/// order. The property key is resolved by system name; an unknown key searches all properties with
/// PropDefId 0. SrchOper takes the numeric value of the condition type, and every condition is
/// added with the Must rule, so a hit must satisfy them all.
/// </summary>
private System.Collections.Generic.List<Autodesk.Connectivity.WebServices.SrchCond> GetConditionArrayFromFilters(Filters filters){
	Autodesk.Connectivity.WebServices.SrchCond condition;
	ServerCondition searchCondition;
	Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition propDef;
	
	System.Collections.Generic.List<Autodesk.Connectivity.WebServices.SrchCond> sourceConditionArray = new System.Collections.Generic.List<Autodesk.Connectivity.WebServices.SrchCond>();
	foreach(var filter in filters.AdvancedFilters){
	    foreach(var item in filter.ServerConditions){
    		searchCondition = item;
    		condition = new Autodesk.Connectivity.WebServices.SrchCond();
    		propDef = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.PropertyManager.GetPropertyDefinitionBySystemName(searchCondition.PropertyKey);
    		if (propDef == null)
    		{
    			// build property definition
    			condition.PropTyp = Autodesk.Connectivity.WebServices.PropertySearchType.AllProperties;
    			// from File.idl
    			// enum PropDefIdEnum { PROP_DEF_ID_NONE = 0xffffffffffffffff, PROP_DEF_ID_ALL = 0, PROP_DEF_ID_FREE_SPACE_ON_VAULT = -1, PROP_DEF_VAULT_DB_SIZE = -2,   PROP_DEF_VAULT_DIR_SIZE = -3 };            
    			condition.PropDefId = 0; //0 -PROP_DEF_ID_ALL, -1 -PROP_DEF_ID_FREE_SPACE_ON_VAULT, -2-PROP_DEF_VAULT_DB_SIZE, -3- PROP_DEF_VAULT_DIR_SIZE
    		}
    		else
    		{
    			condition.PropDefId = propDef.Id;
    		}
    		condition.SrchTxt = searchCondition.Value;
    		condition.SrchOper = (long)searchCondition.Type;
    		condition.SrchRule = Autodesk.Connectivity.WebServices.SearchRuleType.Must; // or "Must not"
            sourceConditionArray.Add(condition);
	    }
	}
	
	return sourceConditionArray;
				
}

/// <summary>
/// The filters arrive as a native JSON string that is converted to managed text and deserialized
/// into Filters. Without details, the request asks for FetchTop 0 and no result properties. The
/// token is carried into the search wrapper, and errors are raised exactly as in SearchAll.
/// </summary>
private unsafe System.Collections.Generic.IEnumerable<Connectivity.ClientShared.Doc.API.Model.DSSearchResult> SearchGroups([MarshalAs(UnmanagedType.U1)] bool hasDetails, NativeLayouts.NativeString* filtersJson, System.Threading.CancellationToken ct )
{
	var filters = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Filters>(NativeStringConverter.ToManaged(filtersJson));
	
	Connectivity.ClientShared.Doc.API.Model.DSApiStatus error = null;
	
	Autodesk.Connectivity.WebServices.DuplicateSearchOptions options = new Autodesk.Connectivity.WebServices.DuplicateSearchOptions();
    if (!hasDetails)
    {
        options.FetchTop = 0;
    }
    if (filters.CommonFilters.SameMaterialFilter)
    {
        options.FetchSimilarMaterialAsSource = true;
    }
    if (filters.AdvancedFilters.Count > 0) {
        options.ConditionsArray = GetConditionArrayFromFilters(filters).ToArray();// add conditions
    }

    Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection _connection = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection;
	// This is the shared field, not a copy; ToArray below takes the snapshot that is sent.
	var _Query = m_SearchQuerys;
    var _propDefs = new System.Collections.Generic.List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition>();
    if (hasDetails)
    {
        _propDefs = GetSearchResultProperties(_connection);
    }
    
    Connectivity.ClientShared.Doc.API.Model.DSSearchDupWrapper srchWrapper;
    error = null;

    srchWrapper = new Connectivity.ClientShared.Doc.API.Model.DSSearchDupWrapper(_Query.ToArray(), options, _propDefs, ct);
    var queryResult = Connectivity.ClientShared.Doc.API.Services.DSSearchService.SearchDuplicates(_connection, srchWrapper, out error);
    // A failed call is raised as the first exception its status holds.
    if (error != null && error.Exceptions != null && error.Exceptions.Count > 0) {
        throw error.Exceptions[0];
    }
 
    return queryResult;
}

/// <summary>
/// Linear scan that returns the value of the first item whose Name matches exactly, or null when
/// none does; metaData must be non-null. For example, items (A,1), (B,2), (B,3) with name B give 2.
/// </summary>
private string GetValueFromMetaData(Autodesk.Connectivity.WebServices.DupSearchMetaDataItem[] metaData, string name){
	var i = 0;
	
	while( i < metaData.Length ){
		var metaDataItem = metaData[i];
		
		if(metaDataItem.Name == name)
			return metaDataItem.Val;

		i = i + 1;
	}
	
	return null;
}


/// <summary>
/// Selects nine file property definitions by system name, including Thumbnail, which
/// BuildDuplicatesModel turns into an image. The list follows the dictionary's enumeration order,
/// not the order of the names here.
/// </summary>
private System.Collections.Generic.List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition> GetSearchResultProperties(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection)
{
    var props = new System.Collections.Generic.List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinition>();

    // get all "file" property definition
    Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinitionDictionary propDefs = connection.PropertyManager.GetPropertyDefinitions(
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClassIds.Files,
                null,
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.PropertyDefinitionFilter.IncludeAll);

    // get wanted file properties.
    if (propDefs != null)
    {
        foreach (var propDef in propDefs.Values)
        {
            if (propDef.SystemName == "ClientFileName" || 
                propDef.SystemName == "FolderPath" || 
                propDef.SystemName == "CheckInDate" || 
                propDef.SystemName == "Thumbnail" || 
                propDef.SystemName == "PartNumber" || 
                propDef.SystemName == "Description" || 
                propDef.SystemName == "State" || 
                propDef.SystemName == "Material" || 
                propDef.SystemName == "CreateUserName") 
            {
                props.Add(propDef);
            }
        }
    }

    return props;
}

private static string DUP_SEARCH_RAWDATA_NAMESPACE = "Autodesk.DuplicateSearch.RawData";
} // end of class CDSSearchHelper
