/*
 * Reads and updates a file's properties through DBXEngineWrapper.FilePropertyManager, mapping raw
 * entries onto configured FileProperty definitions. GetInstance hands out one shared service.
 * Later calls give that instance the newest property manager. GetFileProperties resolves each
 * entry read from the file against FilePropertyCfgMgr, may swap in a saved block property
 * definition, and attaches the read value. UpdateFileProperties applies the same block
 * substitution and reports read-only properties at once. It sends the rest in one batch and
 * matches each returned entry back to its request. Both methods turn an exception into a Failed
 * result rather than letting it escape.
 */
using Common.ManagedUtils.PropertyUtil;
using DBXEngineWrapper;
using JALVIREX.Addins.FileServices.Common.DbxUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.Configuration;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.Common.Utils;
using JALVIREX.SDK.Common;
using FilePropertyData = Common.ManagedUtils.PropertyUtil.FilePropertyData;
using FileProperty = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty;
using UpdatedFileProperty = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Addins.FileServices.AutoCAD
{
    public class FilePropertyService : DbxServiceBase
    {
        /// <summary>
        /// Null until the first GetInstance call, then the one instance every caller receives.
        /// </summary>
        private static FilePropertyService _instance = null;
        
        private FilePropertyService(ProviderPropertyManagerInstance propertyManagerInstance) 
            : base(propertyManagerInstance)
        {            
        }

        /// <summary>
        /// The first call builds the instance. Later calls keep it and pass the new manager to
        /// UpdateInstance, so all holders share whichever manager came last.
        /// </summary>
        public static FilePropertyService GetInstance(ProviderPropertyManagerInstance propertyManagerInstance)
        {
            if (_instance == null)
            {
                _instance = new FilePropertyService(propertyManagerInstance);
            }
            else
            {
                _instance.UpdateInstance(propertyManagerInstance);
            }
            return _instance;
        }
        public DwgFileType GetDwgFileType(string file)
        {
            // Casts the wrapper's raw file-type value straight to DwgFileType, so both must use
            // the same numeric values.
            return (DwgFileType)DBXEngineWrapper.FilePropertyManager.GetFileType(file);
        }

        public GetFilePropertiesResult GetFileProperties(SourceFile file,FilePropertyCfgMgr propertyCfg,
            BlockFilterCfgMgr blockFilterCfg, string providerId)
        {
            var propList = new List<FileProperty>();
            var propResultList = new List<ProviderPropertyResult>();
            try
            {
                // Block filters built from blockFilterCfg go with the read request to the wrapper.
                var props = DBXEngineWrapper.FilePropertyManager.GetFileProperties(file.FileName,
                    BlockPropertyUtils.GetBlockFilters(blockFilterCfg));
                foreach (var p in props)
                {
                    string propSetId = p.m_PropertySetID;
                    string propId = p.m_PropertyID;
                    DataTypeEnum dataType = p.m_DataType;
                    object value = p.m_PropertyValue;

                    // The lookup key is the set id, property id and data type, scoped to this
                    // provider.
                    FilePropertyDefinitionResult result = propertyCfg.GetFilePropertyDefinition(propId, propSetId, dataType, providerId);

                    if (result.Success)
                    {
                        var prop = result.FilePropertyDefinition;

                        // A saved block definition replaces the configured one. The value read
                        // from the file is still assigned to whichever definition wins.
                        if (BlockPropertyUtils.TryGetBlockPropertyDef(prop, blockFilterCfg, providerId, out FileProperty savedProp))
                        {
                            prop = savedProp;
                        }

                        prop.Value = value;
                        propList.Add(prop);
                    }
                    else {
                        // Entries without a usable definition are left out of the result and
                        // handed to the helper.
                        FilePropertyUtilily.HandleFilePropertyDefinitionResultException(result.Exception, result.FilePropertyDefinition);
                    }
                }

                // Reports Succeed even when some entries were skipped above.
                return new GetFilePropertiesResult(propList.ToArray(), propResultList.ToArray(), ProcessedStatus.Succeed, null);
            }
            catch (Exception ex)
            {
                // Any exception while reading or mapping ends the loop and is returned in a Failed
                // result.
                return new GetFilePropertiesResult(propList.ToEmptyArray(), propResultList.ToEmptyArray(), ProcessedStatus.Failed, ex);
            }


        }
        public UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties,
             FilePropertyCfgMgr propertyCfg,BlockFilterCfgMgr blockFilterCfg, string providerId)
        {
            var updatedList = new List<UpdatedFileProperty>();
            var propResultList = new List<ProviderPropertyResult>();
            
            // A null or empty request counts as success with nothing updated, and the file is not
            // touched.
            if (fileProperties == null || fileProperties.Count() < 1)
            {
                return new UpdateFilePropertiesResult(updatedList.ToArray(),propResultList.ToArray(), ProcessedStatus.Succeed, null);
            }
            try
            {
                var validProperties = new List<FileProperty>();

                foreach (var p in fileProperties)
                {
                    var prop = p;
                    
                    // A saved block definition replaces the request, but the caller's value is
                    // copied onto it.
                    if (BlockPropertyUtils.TryGetBlockPropertyDef(prop, blockFilterCfg, providerId, out FileProperty savedProp))
                    {
                        prop = savedProp;
                        prop.Value = p.Value;
                    }
                   
                    // Read-only properties are reported as Failed with the read-only resource
                    // message and never reach the wrapper.
                    if (prop.ReadWrite == ReadWriteEnum.ReadOnly)
                    {
                        updatedList.Add(new UpdatedFileProperty(prop, FileState.Failed, string.Empty, 
                            new Exception(Resource.UpdatePropertyFailed_ReadOnly)));
                    }
                    else
                    {
                        validProperties.Add(prop);
                    }
                }
                if (validProperties.Any())
                {
                    // Every writable property is sent in one call, each carrying set id, property
                    // id, name, data type and value.
                    var newprops = validProperties.Select(
                        x => new FilePropertyData(x.PropSetId, x.PropId, x.Name, x.PropertyDataType, x.Value)).ToArray();

                    var updatedProps = DBXEngineWrapper.FilePropertyManager.UpdateFileProperties(file.FileName,
                        newprops, BlockPropertyUtils.GetBlockFilters(blockFilterCfg));
                    {
                        for (int i = 0; i < updatedProps.Length; i++)
                        {
                            var prop = updatedProps[i];
                            // Matches a returned entry to its request by set id, property id,
                            // numeric data type and value, where the values match if both are null
                            // or Equals holds. Equals on boxed values also compares type, so an
                            // int 5 does not match a long 5. If nothing matches, First throws and
                            // the catch returns Failed. With duplicate requests the first one
                            // found is used.
                            var fileProp = validProperties.First(item => item.PropSetId == prop.GetPropSetId()
                                                                         && item.PropId == prop.GetPropId()
                                                                         && (int)item.PropertyDataType == (int)prop.GetDataType()
                                                                         && (item.Value == null && prop.GetData() == null ||
                                                                             item.Value != null && item.Value.Equals(prop.GetData()))
                            );

                            var message = prop.GetMessage();

                            // A blank message means no error. Otherwise the message becomes this
                            // entry's exception, next to the wrapper's status.
                            updatedList.Add(new UpdatedFileProperty(fileProp
                                    , prop.GetStatus()
                                    , string.Empty
                                    , string.IsNullOrWhiteSpace(message) ? null : new Exception(message)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the update or the matching step ends processing with a Failed
                // result.
                return new UpdateFilePropertiesResult(updatedList.ToEmptyArray(), propResultList.ToEmptyArray(), ProcessedStatus.Failed, ex);
            }
            // Succeed describes the call as a whole, and each property's own outcome is in its
            // UpdatedFileProperty status.
            return new UpdateFilePropertiesResult(updatedList.ToArray(), propResultList.ToArray(), ProcessedStatus.Succeed, null);
        }
    }
}
