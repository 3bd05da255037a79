/*
 * Reads and writes document properties of Inventor files, and of DWG files that the property
 * library recognizes as Inventor DWG, turning each raw property into a configured FileProperty
 * through FilePropertyCfgMgr. Reading first pulls block-filtered properties from Inventor DWG
 * files through FilePropertyManager. It then opens the file read-only with a PropertyMgr and walks
 * each property set the file reports, plus any configured set the file did not report. Writing
 * drops read-only properties, sends Inventor DWG properties through FilePropertyManager first,
 * then opens the file read-write and converts and writes each remaining value with
 * PropertyMgr.WriteBack. Both paths translate set ids between the two id schemes with
 * InventorUtils, and one shared instance is held in a static field.
 */
using Common.ManagedUtils.PropertyUtil;
using DBXEngineWrapper;
using FBPWrapper;
using JALVIREX.Addins.Common.Utils;
using JALVIREX.Addins.FileServices.Common.DbxUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.Configuration;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log.Extensions;
using JALVIREX.Common.Utils;
using JALVIREX.SDK.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UpdatedFileProperty = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty;

namespace JALVIREX.AddIns.FileServices.Inventor
{
    /// <summary>
    /// Derives from DbxServiceBase and can only be built through GetInstance, since the constructor
    /// is private.
    /// </summary>
    public class FilePropertyService : DbxServiceBase
    {
        /// <summary>
        /// The single shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static FilePropertyService _instance;

        private FilePropertyService(ProviderPropertyManagerInstance propertyManagerInstance) : base(propertyManagerInstance) { }

        /// <summary>
        /// The first call builds the instance with the given manager. Every later call reuses that
        /// object and hands the new manager to UpdateInstance instead, so callers always receive
        /// the same object whatever they pass.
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

        /// <summary>
        /// Turns the PropertyMgr open result into an Exception instead of throwing it, and returns
        /// null on success, so callers can store the result straight into their status variable.
        /// </summary>
        private Exception OpenFile(PropertyMgr propMgr, string fileName, bool bReadWrite)
        {
            var result = propMgr.OpenFile(fileName, bReadWrite);
            if (result != OpenFileResult.OpenFileResult_Successful)
            {
                var msg = string.Empty;
                // Each listed failure code picks a resource format string and fills in the file
                // name. A code not listed leaves msg empty, so the exception carries an empty
                // message.
                switch (result)
                {
                    case OpenFileResult.OpenFileResult_OldFormat:
                        msg = Resource.OpenFileMsg_OldFormat;
                        break;

                    case OpenFileResult.OpenFileResult_AccessViolation:
                        msg = Resource.OpenFileMsg_AccessViolation;
                        break;

                    case OpenFileResult.OpenFileResult_PermissionDenied:
                        msg = Resource.OpenFileMsg_AccessDenied;
                        break;

                    case OpenFileResult.OpenFileResult_CorruptedFile:
                        msg = Resource.OpenFileMsg_InvalidFile;
                        break;

                    default:
                        break;
                }

                return new Exception(string.Format(msg, fileName));
            }

            return null;
        }

        /// <summary>
        /// Collects configured FileProperty values for one file into a single list. Any exception
        /// thrown inside the try is captured and reported as a Failed status along with the
        /// properties gathered so far. A null propertyCfg is the only case that throws to the
        /// caller.
        /// </summary>
        public GetFilePropertiesResult GetFileProperties(
            SourceFile file,
            FilePropertyCfgMgr propertyCfg,
            string providerId,
            BlockFilterCfgMgr blockFilterCfg)
        {
            if (propertyCfg == null)
            {
                throw new ArgumentNullException("propertyCfg");
            }

            var fileProps = new List<FileProperty>();
            Exception exception = null;

            // Created before the try so the finally block closes it on every exit from the try,
            // including the early Unprocessed return below.
            var propMgr = new PropertyMgr();
            try
            {
                var fileName = file.FileName;

                // Inventor DWG is like IPT
                var isInventorDWGFile = propMgr.IsInventorDWGFile(fileName);

                // A .dwg file that the library does not recognize as Inventor DWG is left alone.
                // For example, a Part.dwg from another application returns Unprocessed with no
                // properties and no exception.
                if (InventorUtils.IsDwg(file.FileName) && !isInventorDWGFile)
                {
                    return new GetFilePropertiesResult(fileProps.ToEmptyArray(), null, ProcessedStatus.Unprocessed, exception);
                }

                // hadle dynamic block properties first
                if (isInventorDWGFile)
                {
                    // Only the summary, document summary and user defined sets are requested from
                    // the block-aware reader. Other sets come from the PropertyMgr pass after the
                    // file is opened.
                    var propSetToRead = FilePropertyManager.FilePropertiesSet.JALVIREX_SUMMARY_INFORMATION |
                                        FilePropertyManager.FilePropertiesSet.JALVIREX_DOC_SUMMARY_INFORMATION |
                                        FilePropertyManager.FilePropertiesSet.JALVIREX_USER_DEFINED_PROP;

                    foreach (var prop in FilePropertyManager.GetFileProperties(
                        file.FileName,
                        BlockPropertyUtils.GetBlockFilters(blockFilterCfg), propSetToRead))
                    {
                        // convert source provider's property set id to our JALVIREX's property set Id
                        var propSetId = InventorUtils.InventorSetIdToPropSetId(prop.m_PropertySetID);
                        var propId = prop.m_PropertyID;
                        var dataType = prop.m_DataType;
                        var value = prop.m_PropertyValue;

                        // Looks up the configured definition by property id, converted set id,
                        // data type and provider. Properties without a definition go to the
                        // utility's exception handler and are not added.
                        var result = propertyCfg.GetFilePropertyDefinition(
                            propId,
                            propSetId,
                            dataType,
                            providerId);

                        if (result.Success)
                        {
                            var fileProperty = result.FilePropertyDefinition;

                            // When the definition maps to a configured block property, that block
                            // definition replaces the plain one. The value read from the file is
                            // then set on whichever definition remains.
                            if (BlockPropertyUtils.TryGetBlockPropertyDef(
                                fileProperty,
                                blockFilterCfg,
                                providerId,
                                out FileProperty updatedFileProperty))
                            {
                                // got block property, update the file file property
                                fileProperty = updatedFileProperty;
                            }

                            fileProperty.Value = value;
                            fileProps.Add(fileProperty);
                        }
                        else
                        {
                            FilePropertyUtilily.HandleFilePropertyDefinitionResultException(result.Exception, result.FilePropertyDefinition);
                        }
                    }
                }

                // Opened read-only. If opening fails, the returned exception skips the set walk
                // and later makes the status Failed, but block properties already collected are
                // still returned.
                exception = OpenFile(propMgr, fileName, false);
                if (exception == null)
                {
                    // Inventor Storage Property Set, apparently hold different another property sets
                    var propSetIds = propMgr.GetPropertySetIds();
                    // Starts from every set id in the configuration except the storage set. Each
                    // set the file reports is struck off, so the second loop visits only
                    // configured sets the file did not list.
                    var knownPropSetIds = new List<string>(propertyCfg.KnownPropertySetConfigurations.Keys);
                    knownPropSetIds.Remove(InventorUtils.JALVIREX_STORAGE_PROPERTY_SET_ID);
                    if (propSetIds != null)
                    {
                        // Inventor summary and doc Summary are always provided
                        for (int i = 0; i < propSetIds.Length; i++)
                        {
                            // convert source provider's property set id to our JALVIREX's property set Id
                            var propSetId = InventorUtils.InventorSetIdToPropSetId(propSetIds[i]);
                            // Removal uses the converted id, so a reported Inventor summary id
                            // strikes off a configured JALVIREX summary id.
                            knownPropSetIds.Remove(propSetId);

                            GetPropertiesByProperSetId(propMgr, propSetIds[i], fileProps, propertyCfg, providerId);
                        }
                    }

                    // Inventor could return null for PropertySetsIds
                    // hence go through each known properties set that needs to get from
                    foreach (var invPropertySetId in knownPropSetIds)
                    {
                        // These ids are passed as they appear in the configuration.
                        // GetPropertiesByProperSetId converts them again, which leaves any id
                        // outside the three mapped Inventor ids unchanged.
                        GetPropertiesByProperSetId(propMgr, invPropertySetId, fileProps, propertyCfg, providerId);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including one inside a single property set, ends the read.
                // Properties already added stay in the result, which carries a Failed status.
                exception = e;
            }
            finally
            {
                propMgr.Close();
            }

            // The second argument is null because this path produces no provider property results.
            // Status is Successful only when OpenFile returned no exception and nothing threw.
            return new GetFilePropertiesResult(
                fileProps.ToArray(),
                null,
                (exception == null) ? ProcessedStatus.Successful : ProcessedStatus.Failed,
                exception);
        }

        /// <summary>
        /// Reads one property set from the open PropertyMgr and appends each property that has a
        /// configured definition to fileProps. The converted id is used for the configuration
        /// lookup, while the raw id queries the file.
        /// </summary>
        private static void GetPropertiesByProperSetId(
            PropertyMgr propMgr,
            string invPropSetId,
            List<FileProperty> fileProps,
            FilePropertyCfgMgr propertyCfg,
            string providerId)
        {
            // convert source provider's property set id to our JALVIREX's property set Id
            var propSetId = InventorUtils.InventorSetIdToPropSetId(invPropSetId);
            var allFileProperties = propMgr.GetFilePropertiesFromPropertySet(invPropSetId);
            // A null result adds nothing and raises no error.
            if (allFileProperties != null)
            {
                // use PropertyId as the name for Inventor's summary and docsumary
                // it behaves in way inconsistent with all other property sets.
                bool useIdForName = invPropSetId == InventorUtils.INVENTOR_SUMMARY_PROPERTY_SET_ID ||
                                    invPropSetId == InventorUtils.INVENTOR_DOC_SUMMARY_PROPERTY_SET_ID;

                foreach (var prop in allFileProperties)
                {
                    // For example, in the two summary sets the lookup key is m_PropertyID, while
                    // in any other set it is m_PropertyName, so configuration for these sets must
                    // be keyed on the matching field.
                    var propId = useIdForName ? prop.m_PropertyID : prop.m_PropertyName;
                    var dataType = prop.m_DataType; ;

                    var result = propertyCfg.GetFilePropertyDefinition(
                        propId,
                        propSetId,
                        dataType,
                        providerId);

                    if (result.Success)
                    {
                        var fileProperty = result.FilePropertyDefinition;
                        // No block redirection happens here, unlike the DWG path above; the
                        // definition receives the raw value read from the file.
                        fileProperty.Value = prop.m_PropertyValue;
                        fileProps.Add(fileProperty);
                    }
                    else
                    {
                        FilePropertyUtilily.HandleFilePropertyDefinitionResultException(result.Exception, result.FilePropertyDefinition);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one UpdatedFileProperty for each property that was rejected or attempted. The
        /// overall status turns Failed only when an exception escapes per-property handling or
        /// OpenFile fails.
        /// </summary>
        public UpdateFilePropertiesResult UpdateFileProperties(
            SourceFile file,
            FileProperty[] fileProperties,
            FilePropertyCfgMgr propertyCfg,
            string providerId,
            BlockFilterCfgMgr blockFilterCfg)
        {
            List<UpdatedFileProperty> propResults = new List<UpdatedFileProperty>();
            List<ProviderPropertyResult> providerPropertyResults = new List<ProviderPropertyResult>();

            Exception exception = null;

            // Having nothing to write counts as success: null or empty input returns Successful
            // with empty result arrays and never opens the file.
            if (fileProperties == null || fileProperties.Count() < 1)
            {
                return new UpdateFilePropertiesResult(propResults.ToArray(), providerPropertyResults.ToArray(), ProcessedStatus.Successful, exception);
            }

            PropertyMgr propMgr = new PropertyMgr();

            // Inventor DWG is like IPT
            var isInventorDWGFile = propMgr.IsInventorDWGFile(file.FileName);

            // Same rule as reading: a .dwg file not recognized as Inventor DWG returns
            // Unprocessed, here with null arrays instead of empty ones.
            if (InventorUtils.IsDwg(file.FileName) && !isInventorDWGFile)
            {
                return new UpdateFilePropertiesResult(null, null, ProcessedStatus.Unprocessed, exception);
            }

            try
            {
                // Validate Read Only
                var propToUpdate = new List<FileProperty>();
                foreach (var prop in fileProperties)
                {
                    //
                    // redirect if original property is dynamic block property and file is Inventor DWG
                    // update block property instead. only applies to Inventor doc
                    //
                    var updatedFileProperty = prop;
                    // Block redirection applies only to Inventor DWG files. When it applies, the
                    // block definition takes the caller's value, so later writes use the block
                    // property's identity with the requested value.
                    if (isInventorDWGFile &&
                        BlockPropertyUtils.TryGetBlockPropertyDef(
                            updatedFileProperty,
                            blockFilterCfg,
                            providerId,
                            out FileProperty newFileProperty))
                    {
                        updatedFileProperty = newFileProperty;
                        updatedFileProperty.Value = prop.Value;
                    }

                    // read-only
                    if (updatedFileProperty.ReadWrite == ReadWriteEnum.ReadOnly)
                    {
                        // Read-only properties are rejected before any file access, each with a
                        // Failed result and its own exception, while the rest continue.
                        propResults.Add(new UpdatedFileProperty(updatedFileProperty, FileState.Failed, String.Empty, new Exception(Resource.UpdatePropertyFailed_ReadOnly)));
                        continue;
                    }

                    propToUpdate.Add(updatedFileProperty);
                }

                // Inventor DWG properties are pushed through FilePropertyManager first. Only those
                // it did not report as failed go on to the PropertyMgr write below.
                if (isInventorDWGFile && propToUpdate.Any())
                {
                    // Set ids go out in the Inventor scheme and are converted back with
                    // InventorSetIdToPropSetId when results are matched below.
                    var toUpdatePropArray = propToUpdate.Select(
                        x => new FilePropertyData(
                            InventorUtils.PropSetIdToInventorSetId(x.PropSetId),
                            x.PropId,
                            x.Name,
                            x.PropertyDataType,
                            x.Value)).ToArray();

                    var propSetToUpdate = FilePropertyManager.FilePropertiesSet.JALVIREX_SUMMARY_INFORMATION |
                                          FilePropertyManager.FilePropertiesSet.JALVIREX_DOC_SUMMARY_INFORMATION |
                                          FilePropertyManager.FilePropertiesSet.JALVIREX_USER_DEFINED_PROP;

                    var updatedProps = FilePropertyManager.UpdateFileProperties(
                        file.FileName,
                        toUpdatePropArray,
                        BlockPropertyUtils.GetBlockFilters(blockFilterCfg),
                        propSetToUpdate);

                    // rebuild updated properties
                    var updatedProperties = new List<FileProperty>();
                    foreach (var updatedProp in updatedProps)
                    {
                        // find the original FileProperty object
                        var fileProperty = propToUpdate.First(
                            item => item.PropSetId == InventorUtils.InventorSetIdToPropSetId(updatedProp.GetPropSetId()) &&
                            item.PropId == updatedProp.GetPropId() &&
                            item.PropertyDataType == updatedProp.GetDataType() &&
                            ((item.Value == null && updatedProp.GetData() == null) ||
                             (item.Value != null && item.Value.Equals(updatedProp.GetData()))));

                        // successful
                        if (updatedProp.GetStatus() != PropertyUpdateStatus.UpdateFailed)
                        {
                            updatedProperties.Add(fileProperty);
                        }
                        else
                        {
                            // report failure
                            var errorMsg = updatedProp.GetMessage();

                            // The returned status is passed through as the result state. A blank
                            // or whitespace message gives a null exception rather than one with
                            // empty text.
                            propResults.Add(
                                new UpdatedFileProperty(
                                    fileProperty,
                                    updatedProp.GetStatus(),
                                    String.Empty,
                                    String.IsNullOrWhiteSpace(errorMsg) ? null : new Exception(errorMsg)));
                        }
                    }

                    // From here on, propToUpdate holds only properties the block-aware update
                    // accepted. Failed ones already have results and are not retried.
                    propToUpdate = updatedProperties;
                }

                // Opened for writing. On failure the method returns Failed with the read-only and
                // DWG results gathered so far, and the finally block still closes the PropertyMgr.
                exception = OpenFile(propMgr, file.FileName, true);
                if (exception != null)
                {
                    return new UpdateFilePropertiesResult(
                        propResults.ToArray(),
                        providerPropertyResults.ToArray(),
                        ProcessedStatus.Failed,
                        exception);
                }

                // Each property is handled in its own try, so one bad value fails only that
                // property. The finally adds exactly one result per property, whether it succeeded
                // or not.
                foreach (var toUpdateProp in propToUpdate)
                {
                    Exception updatePropException = null;
                    // Stays at the enum's default value unless a check below sets Failed. The
                    // switch writes for any state other than Failed or NotImplemented.
                    FileState toUpdateState = default(FileState);
                    try
                    {
                        object value = null;
                        // The custom set is detected by a case-insensitive compare. User defined
                        // properties accept null values and pass false as WriteBack's second
                        // argument.
                        bool userDefinedProperties = string.Compare(toUpdateProp.PropSetId, PropertySetIdDefinitions.CustomPropertySetId, StringComparison.OrdinalIgnoreCase) == 0;

                        var toUpdatePropType = toUpdateProp.PropertyDataType;
                        if (toUpdateProp.Value != null)
                        {
                            // For example, a Double of 2.5 is written as the string "2.5" under
                            // any current culture, because the number is formatted with the
                            // invariant culture. The data type sent to WriteBack stays Double.
                            if (toUpdateProp.PropertyDataType == DataTypeEnum.Double)
                            {
                                // Inventor only supports invariatn culture double value so rest of the cultures will use the invariant culture
                                value = Convert.ToDouble(toUpdateProp.Value).ToString(CultureInfo.InvariantCulture);
                            }
                            else if (toUpdateProp.PropertyDataType == DataTypeEnum.Boolean)
                            {
                                // Boolean and Date values are converted to their .NET types. A
                                // value that cannot be converted throws and fails only this
                                // property through the catch below.
                                value = Convert.ToBoolean(toUpdateProp.Value);
                            }
                            else if (toUpdateProp.PropertyDataType == DataTypeEnum.Date)
                            {
                                value = Convert.ToDateTime(toUpdateProp.Value);
                            }
                            else if (toUpdateProp.PropertyDataType == DataTypeEnum.Binary)
                            {
                                // inventor doesn't support forcing data type for some user defined property types
                                // ex. double, integer, boolean can be converted to binary automatically BUT property of binary types cannot be changed to any other type
                                toUpdateState = FileState.Failed;
                            }
                            else
                            {
                                // Integer and every other remaining type are written as the
                                // value's ToString() text.
                                value = toUpdateProp.Value.ToString();
                            }
                        }
                        // treat null value for datetime, integer, and number (for milimetre, micrometre, inch, feet, and so on)
                        else if (toUpdateProp.PropertyDataType != DataTypeEnum.Integer && toUpdateProp.PropertyDataType != DataTypeEnum.Date && !userDefinedProperties)
                        {
                            // A null value is rejected unless the type is Integer or Date or the
                            // property is user defined. In those cases value stays null and is
                            // written as null.
                            updatePropException = new Exception(Resource.UpdatePropertyFailed_InputNullValue);
                            toUpdateState = FileState.Failed;
                        }

                        // Failed and NotImplemented skip the write. Any other state builds the
                        // data with the Inventor set id and calls WriteBack, whose boolean result
                        // sets Success or Failed.
                        switch (toUpdateState)
                        {
                            case FileState.Failed:
                            case FileState.NotImplemented:
                                break;
                            default:
                                var data = new FilePropertyData(InventorUtils.PropSetIdToInventorSetId(toUpdateProp.PropSetId), toUpdateProp.PropId, toUpdateProp.Name, toUpdatePropType, value);
                                toUpdateState = propMgr.WriteBack(data, !userDefinedProperties) ? FileState.Success : FileState.Failed;
                                break;
                        }

                        // A failure without its own exception, such as a Binary value or a
                        // WriteBack that returned false, gets the generic not-supported message.
                        if (toUpdateState == FileState.Failed && updatePropException == null)
                        {
                            updatePropException = new Exception(Resource.UpdatePropertyFailed_UpdateNotSupported);
                        }
                    }
                    catch (Exception e)
                    {
                        // Conversion errors and exceptions from WriteBack end up here and fail
                        // only the current property.
                        updatePropException = e;
                        toUpdateState = FileState.Failed;
                    }
                    finally
                    {
                        propResults.Add(new UpdatedFileProperty(toUpdateProp, toUpdateState, string.Empty, updatePropException));
                    }
                }
            }
            catch (Exception e)
            {
                // Reached by errors outside the per-property try, such as a failed First match in
                // the DWG phase or an exception from FilePropertyManager. Results collected before
                // the error are still returned.
                exception = e;
            }
            finally
            {
                propMgr.Close();
            }

            var updateFileProps = propResults.ToArray();
            var updateProviderProps = providerPropertyResults.ToArray();
            // Per-property failures do not affect this status, so callers must inspect each
            // UpdatedFileProperty to see which writes failed.
            var updateProcessedStatus = exception == null
                ? ProcessedStatus.Successful
                : ProcessedStatus.Failed;

            return new UpdateFilePropertiesResult(updateFileProps, updateProviderProps, updateProcessedStatus, exception);
        }

        /// <summary>
        /// Process-wide flag shared by all callers. It is set once the assembly directory has been
        /// added, and cleared again when the extra directory is missing.
        /// </summary>
        private static bool m_isEnvironmentPathSet = false;
        /// <summary>
        /// Adds the executing assembly's directory to the environment path, plus pathDir resolved
        /// against that directory when pathDir is given. After one complete call, later calls
        /// return at once unless forceSet is true.
        /// </summary>
        public static void AddDependentDirectoryToEnvironmentPath(string pathDir = "", bool forceSet = false)
        {
            if (m_isEnvironmentPathSet && !forceSet)
            {
                return;
            }

            var curDir = PathExtension.GetExecutingAssemblyDirectory();
            PathExtension.SetEnvironmentPath(curDir);
            m_isEnvironmentPathSet = true;

            // For example, pathDir "x64" is resolved against the assembly directory. If that
            // folder does not exist, a warning is logged and the flag is cleared, so the next call
            // repeats the whole setup, including adding the assembly directory again.
            if (!string.IsNullOrWhiteSpace(pathDir))
            {
                var newPath = PathExtension.GetAbsolutePath(curDir, pathDir, false);
                if (System.IO.Directory.Exists(newPath))
                {
                    PathExtension.SetEnvironmentPath(newPath);
                }
                else
                {
                    m_isEnvironmentPathSet = false;
                    AddInFramework.FileOperationProviders.ProviderViews.Log.Logging.LogWarning($"'{newPath}' doesn't exist.");
                }
            }
        }
    }
}
