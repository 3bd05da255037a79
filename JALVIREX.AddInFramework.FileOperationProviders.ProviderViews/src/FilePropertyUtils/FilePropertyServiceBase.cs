/*
 * Implements the shared request flow for file property providers: a subclass supplies the raw read
 * and update operations, and this base class wraps them with configuration, thumbnails and result
 * merging. On read, the subclass's result is extended with a thumbnail from the OS shell or from
 * the file, with file-info properties, and with every configured Standard property not already
 * present. On update, incoming properties are split into configured and custom groups and resolved
 * against the configuration. The two groups are then sent in separate update calls, and their
 * per-property results, exceptions and statuses are merged into one result. Configuration objects
 * are built lazily on first access from AppSettings and then reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.Configuration;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.Common.Utils;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
    public abstract class FilePropertyServiceBase : FileServiceBase, IFilePropertyService
    {
        /// <summary>
        /// Built on first access of FilePropertyConfiguration and then reused.
        /// </summary>
        private FilePropertyCfgMgr m_filePropertyConfiguration;
        /// <summary>
        /// Default instance that is returned when building from AppSettings throws.
        /// </summary>
        private FileThumbnailSourceCfg m_fileThumbnailSourceCfg = new FileThumbnailSourceCfg();
        private WindowsShellThumbnailSourceCfg m_winShellThumbnailSourceCfg = new WindowsShellThumbnailSourceCfg();
        protected FilePropertyServiceCustomConfiguration m_customConfig;

        /// <summary>
        /// Set before the build is attempted, so a failing build is logged once and never retried.
        /// </summary>
        private bool m_fileThumbnailSourceCfgChecked = false;
        private bool m_winShellThumbnailSourceCfgChecked = false;

        public abstract string ProviderId { get; }

        public abstract bool SupportsFilePropertiesUpdates { get; }

        public abstract GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance);

        public abstract UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance);

        /// <summary>
        /// Lazily builds the configuration manager from the file named in AppSettings, resolved
        /// against the executing assembly's directory. GetCustomDisplayNameManager is called only
        /// at this point, so an override must be ready before the first access.
        /// </summary>
        public FilePropertyCfgMgr FilePropertyConfiguration
        {
            get
            {
                if (m_filePropertyConfiguration == null)
                {
                    string filePropertyCfgFile = ConfigurationManager.AppSettings["FilePropertyService.ConfigurationFileLocation"];

                    m_filePropertyConfiguration =
                        new FilePropertyCfgMgr(PathExtension.GetAbsolutePath(PathExtension.GetExecutingAssemblyDirectory(), filePropertyCfgFile, false),
                                               GetCustomDisplayNameManager());
                }

                return m_filePropertyConfiguration;
            }
        }

        public FileThumbnailSourceCfg FileThumbnailSourceCfg
        {
            get
            {
                // Marking the setting as checked before calling Construct means an exception
                // leaves the default instance in place for every later call.
                if (!m_fileThumbnailSourceCfgChecked)
                {
                    m_fileThumbnailSourceCfgChecked = true;
                    try
                    {
                        // FilePropertyService.FileThumbnailSource.Enabled: This setting controls if FilePropertyService will include the Thumbnail property value from the File.
                        // FilePropertyService.FileThumbnailSource.OptimizedQuality: This setting specifies the optimized image quality level of the thumbnail from a file.
                        // FilePropertyService.FileThumbnailSource.MaxSize: This setting controls the maximum thumbnail preview size from a file.
                        // FilePropertyService.FileThumbnailSource.AllowScaleUp: This setting controls if it allows the thumbnail image scaling up to match FilePropertyService.FileThumbnailSource.MaxSize value.
                        m_fileThumbnailSourceCfg = FileThumbnailSourceCfg.Construct(ConfigurationManager.AppSettings["FilePropertyService.FileThumbnailSource.Enabled"], ConfigurationManager.AppSettings["FilePropertyService.FileThumbnailSource.OptimizedQuality"], ConfigurationManager.AppSettings["FilePropertyService.FileThumbnailSource.MaxSize"], ConfigurationManager.AppSettings["FilePropertyService.FileThumbnailSource.AllowScaleUp"]);
                    }
                    catch (Exception ex)
                    {
                        Logging.LogError(ex.ToString(), null);
                    }
                }
                return m_fileThumbnailSourceCfg;
            }
        }

        public WindowsShellThumbnailSourceCfg WindowsShellThumbnailSourceCfg
        {
            get
            {
                // Uses the same one-shot pattern as FileThumbnailSourceCfg. After a failure, the
                // default instance built at field initialisation is kept.
                if (!m_winShellThumbnailSourceCfgChecked)
                {
                    m_winShellThumbnailSourceCfgChecked = true;
                    try
                    {
                        // FilePropertyService.WindowsShellThumbnailSource.Enabled: This setting controls if FilePropertyService will include the Thumbnail property value from Windows Shell thumbnail source.
                        // FilePropertyService.WindowsShellThumbnailSource.OptimizedQuality: This setting specifies the optimized image quality level of the thumbnail from Windows Shell thumbnail source.
                        // FilePropertyService.WindowsShellThumbnailSource.MaxSize: This setting controls the maximum thumbnail preview size from Windows Shell thumbnail source.
                        m_winShellThumbnailSourceCfg = WindowsShellThumbnailSourceCfg.Construct(ConfigurationManager.AppSettings["FilePropertyService.WindowsShellThumbnailSource.Enabled"], ConfigurationManager.AppSettings["FilePropertyService.WindowsShellThumbnailSource.OptimizedQuality"], ConfigurationManager.AppSettings["FilePropertyService.WindowsShellThumbnailSource.MaxSize"]);
                    }
                    catch (Exception ex)
                    {
                        Logging.LogError(ex.ToString(), null);
                    }
                }
                return m_winShellThumbnailSourceCfg;
            }
        }

        #region IFilePropertyService

        public bool SupportsUpdate
        {
            get
            {
                return SupportsFilePropertiesUpdates;
            }
        }

        /// <summary>
        /// Keeps the configuration only if it is the concrete
        /// FilePropertyServiceCustomConfiguration type. Any other implementation, or null, leaves
        /// m_customConfig null, and GetCustomConfiguration then returns null.
        /// </summary>
        public virtual void Initialize(IFilePropertyServiceCustomConfiguration customConfig)
        {
            m_customConfig = customConfig as FilePropertyServiceCustomConfiguration;
            if (m_customConfig == null)
            {
                Logging.LogMessage("Custom configuration is not available");
                return;
            }
        }

        public virtual IFilePropertyServiceCustomConfiguration GetCustomConfiguration()
        {
            return m_customConfig;
        }

        public virtual void UpdateCustomConfiguration(IFilePropertyServiceCustomConfiguration customConfig)
        {
            // Leave this virtual method by default. A service provider may need the custom configuration in other operation, such as GetFileProperties and ProcessCustomOperation, etc
        }

        /// <summary>
        /// Wraps the subclass's GetFileProperties. The thumbnail, file-info properties and missing
        /// Standard definitions are added only when the subclass call did not fail outright. Any
        /// exception is logged and rethrown, unlike UpdateFileProperties, which turns exceptions
        /// into a result.
        /// </summary>
        public FileProperties.GetFilePropertiesResult GetFileProperties(SourceFile file, IDictionary<string, string> properties)
        {
            try
            {
                ProviderPropertyManagerInstance propertyManagerInstance = GetPropertyManagerInstance(properties);

                // Check for exit process
                if (propertyManagerInstance.GetProperty("Operation.ExitProviderProcess").GetValueAsBool())
                    Environment.Exit(1);

                // Get the properties from the specific file
                GetFilePropertiesResult fileProperties = GetFileProperties(file, propertyManagerInstance);

                // Null collections from the subclass are turned into empty lists so the later
                // steps can add to them without null checks.
                List<FileProperty> fileProps = (fileProperties.FileProperties == null) ? new List<FileProperty>() : fileProperties.FileProperties.ToList();
                List<ProviderPropertyResult> resultProps = (fileProperties.ResultProperties == null) ? new List<ProviderPropertyResult>() : fileProperties.ResultProperties.ToList();

                // An early return happens only when an exception is present and the status is not
                // Processed. An exception with status Processed still goes through the full
                // enrichment below.
                if (fileProperties.Exception != null && fileProperties.ProcessedStatus != ProcessedStatus.Processed)
                    return new FileProperties.GetFilePropertiesResult(fileProps.ToEmptyArray(), resultProps.ToEmptyArray(), fileProperties.ProcessedStatus, fileProperties.Exception);

                // Get thumbnail
                FilePropertyDefinitionResult thumbnailPropDefResult = FilePropertyConfiguration.GetFilePropertyDefinition(
                    "17",
                    "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}",
                    DataTypeEnum.Image, ProviderId);

                FileProperty thumbnailPropDef = thumbnailPropDefResult.FilePropertyDefinition;
                // A thumbnail is produced only when the definition resolves, is defined and has
                // some read or write access.
                if (thumbnailPropDefResult.Success && thumbnailPropDef.IsDefined && thumbnailPropDef.ReadWrite != ReadWriteEnum.None)
                {
                    byte[] thumbnailValue = GetThumbnailPropertyValue(file.FileName, propertyManagerInstance, resultProps);
                    // A thumbnail entry the subclass already returned is matched on id, set id and
                    // data type. It is replaced by the configured definition, but its exception is
                    // carried over first so that an error is not lost.
                    int index = fileProps.FindIndex(prop => prop.PropId == thumbnailPropDef.PropId &&
                                                            prop.PropSetId == thumbnailPropDef.PropSetId &&
                                                            prop.PropertyDataType == thumbnailPropDef.PropertyDataType);
                    // remove automatically added thumbnail
                    if (index >= 0)
                    {
                        if (fileProps[index].Exception != null)
                        {
                            thumbnailPropDef.Exception = fileProps[index].Exception;
                        }
                        fileProps.RemoveAt(index);
                    }

                    // Adding custom thumbnail
                    if (thumbnailValue != null || thumbnailPropDef.Exception != null)
                    {
                        thumbnailPropDef.Value = thumbnailValue;
                        fileProps.Add(thumbnailPropDef);
                    }
                }

                // Get the file properties from the file
                List<FileProperty> fileInfoProperties = FileInfoPropertyWrapper.GetProperties(file.FileName, FilePropertyConfiguration, ProviderId);
                // File-info properties are appended without any duplicate check against what the
                // subclass returned.
                fileProps.AddRange(fileInfoProperties);

                // All properties configured as standard that are defined in the specific file system or not, should be returned.
                foreach (KnownPropertySetConfiguration propSet in FilePropertyConfiguration.KnownPropertySetConfigurations.Values)
                {
                    if (propSet != null && propSet.FilePropDefs != null)
                    {
                        var standardPropertyDefinitions = propSet.FilePropDefs.Where(x => x.Classification == ClassificationEnum.Standard);
                        if (standardPropertyDefinitions != null && standardPropertyDefinitions.Any())
                        {

                            foreach (var propDef in standardPropertyDefinitions)
                            {
                                if (!fileProps.Any(prop => prop.PropId == propDef.Id && prop.PropSetId == propSet.PropSetId && prop.PropertyDataType == propDef.DataType))
                                {
                                    FilePropertyDefinitionResult filePropertyDefinitionResult = FilePropertyConfiguration.GetFilePropertyDefinition(propDef.Id, propSet.PropSetId, propDef.DataType, ProviderId);
                                    if (filePropertyDefinitionResult.Success)
                                    {
                                        fileProps.Add(filePropertyDefinitionResult.FilePropertyDefinition);
                                    }
                                    else
                                    {
                                        // A definition that fails to resolve is not added. Its
                                        // exception is passed to the shared handler instead.
                                        FilePropertyUtilily.HandleFilePropertyDefinitionResultException(filePropertyDefinitionResult.Exception, filePropertyDefinitionResult.FilePropertyDefinition);
                                    }
                                }
                            }
                        }
                    }
                }

                // return all of the properties
                return new FileProperties.GetFilePropertiesResult(fileProps.ToArray(), resultProps.ToArray(), fileProperties.ProcessedStatus, fileProperties.Exception);
            }
            catch (Exception exp)
            {
                Logging.LogError(exp.ToString(), null);
                throw;
            }
        }

        /// <summary>
        /// Splits the incoming properties by whether a property set id is present, resolves each
        /// against the configuration, and runs two update passes. The results are merged into one
        /// result. Unlike GetFileProperties, exceptions here are logged and returned as a
        /// NotProcessed result rather than thrown.
        /// </summary>
        public FileProperties.UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperties.FilePropertyIn[] fileProperties, IDictionary<string, string> properties)
        {
            try
            {
                ProviderPropertyManagerInstance propertyManagerInstance = GetPropertyManagerInstance(properties);

                // Check for exit process
                if (propertyManagerInstance.GetProperty("Operation.ExitProviderProcess").GetValueAsBool()) Environment.Exit(1);

                // When the subclass reports no update support, the whole request returns
                // NotProcessed with a NotSupportedException and no property results.
                if (!SupportsUpdate)
                    return new FileProperties.UpdateFilePropertiesResult(null, null, ProcessedStatus.NotProcessed, new NotSupportedException(Resource.UpdatePropertyNotSupported));

                // add all of the provider-specific properties to one collection
                List<FileProperty> updatedProperties = new List<FileProperty>();

                // add all of the custom properties to another collection
                List<FileProperty> unknownProperties = new List<FileProperty>();
                List<UpdatedFileProperty> processedPropertiesList = new List<UpdatedFileProperty>();
                List<ProviderPropertyResult> processedProviderPropertiesResultList = new List<ProviderPropertyResult>();

                FileProperty currentFileProp = new FileProperty();
                Exception resultException = null;

                List<Exception> listOfExceptions = new List<Exception>();

                foreach (FilePropertyIn prop in fileProperties)
                {
                    List<FileProperty> specificPropertyList = null;
                    FilePropertyDefinitionResult filePropertyDefinitionResult;
                    // A property with a blank or whitespace property set id is treated as custom.
                    // Its PropId is used as the custom property's display name.
                    if (string.IsNullOrWhiteSpace(prop.PropSetId))
                    {
                        filePropertyDefinitionResult = CreateCustomPropertyDefinition(prop.PropId, prop.PropertyDataType);
                        specificPropertyList = unknownProperties;
                    }
                    else
                    {
                        filePropertyDefinitionResult = GetFilePropertyDefinition(prop.PropId, prop.PropSetId, prop.PropertyDataType);
                        specificPropertyList = updatedProperties;
                    }

                    // A property whose definition cannot be resolved goes straight into the
                    // results as Failed, keeping the submitted value. It is not sent to either
                    // update pass.
                    if (!filePropertyDefinitionResult.Success)
                    {
                        currentFileProp = filePropertyDefinitionResult.FilePropertyDefinition;
                        currentFileProp.Value = prop.Value;
                        FilePropertyUtilily.HandleFilePropertyDefinitionResultException(
                            filePropertyDefinitionResult.Exception, currentFileProp);
                        processedPropertiesList.Add(new UpdatedFileProperty(currentFileProp,
                            FileState.Failed, string.Empty, filePropertyDefinitionResult.Exception));
                    }
                    else
                    {
                        AddPropertyToList(specificPropertyList, filePropertyDefinitionResult, prop);
                    }
                }

                // The configured properties go to the subclass's abstract update. This call
                // happens even when the list is empty.
                UpdateFilePropertiesResult operationResult = UpdateFileProperties(file, updatedProperties.ToArray(), propertyManagerInstance);
                
                processOperationResult(updatedProperties, processedPropertiesList, processedProviderPropertiesResultList, listOfExceptions, operationResult);

                // The custom pass is always called, even with an empty array, because its status
                // is compared below. Its per-property results are merged only when there were
                // custom properties.
                var operationFileResult = CreateCustomFileProperties(file, unknownProperties.ToArray(), propertyManagerInstance);

                if (unknownProperties.Count > 0)
                {
                    processOperationResult(unknownProperties, processedPropertiesList, processedProviderPropertiesResultList, listOfExceptions, operationFileResult);
                }

                // A combined exception is built only when exactly two exceptions were collected,
                // one from each pass. With a single failure, resultException stays null and the
                // error appears only on the affected properties.
                if (listOfExceptions.Count == 2)
                {
                    string exceptionMessages = string.Empty;
                    foreach (Exception ex in listOfExceptions)
                    {
                        exceptionMessages += "**********   Exception   **********\n" + ex.ToString() + "\n\n";
                    }
                    resultException = new Exception(exceptionMessages);
                }

                ProcessedStatus provessedStatus;
                // Equal statuses are passed through, and any mismatch becomes ProcessedWithErrors.
                // For example, Processed from the provider pass and NotProcessed from the custom
                // pass gives ProcessedWithErrors.
                if (operationResult.ProcessedStatus == operationFileResult.ProcessedStatus)
                    provessedStatus = operationResult.ProcessedStatus;
                else
                    provessedStatus = ProcessedStatus.ProcessedWithErrors;

                return new FileProperties.UpdateFilePropertiesResult(processedPropertiesList.ToArray(), processedProviderPropertiesResultList.ToArray(), provessedStatus, resultException);
            }
            catch (Exception exp)
            {
                Logging.LogError(exp.ToString(), null);
                return new FileProperties.UpdateFilePropertiesResult(null, null, ProcessedStatus.NotProcessed, exp);
            }
        }

        /// <summary>
        /// Merges one pass's result into the shared output lists. The two checks are independent:
        /// when a result has both an exception and UpdatedFileProperties, every source property
        /// gets a Failed entry and the returned entries are appended as well.
        /// </summary>
        private void processOperationResult(List<FileProperty> srcPropertiesList, List<UpdatedFileProperty> processedPropertiesList, List<ProviderPropertyResult> processedProvPropertiesResult, List<Exception> exceptionList, UpdateFilePropertiesResult result)
        {
            if (result.Exception != null)
            {
                foreach (FileProperty fileProp in srcPropertiesList)
                {
                    processedPropertiesList.Add(new UpdatedFileProperty(fileProp, FileState.Failed, string.Empty, result.Exception));
                }
                exceptionList.Add(result.Exception);
            }

            if (result.UpdatedFileProperties != null)
            {
                processedPropertiesList.AddRange(result.UpdatedFileProperties);
                // Provider property results are collected only when UpdatedFileProperties is
                // non-null. Otherwise they are dropped.
                if (result.ProviderPropertyResults != null)
                {
                    processedProvPropertiesResult.AddRange(result.ProviderPropertyResults);
                }
            }
        }

        /// <summary>
        /// Builds a new FileProperty that takes all of its metadata from the resolved definition
        /// and only the value from the incoming property. Caller-supplied metadata is therefore
        /// ignored.
        /// </summary>
        private void AddPropertyToList(List<FileProperty> propertiesList, FilePropertyDefinitionResult filePropDefResult, FilePropertyIn prop)
        {
            FileProperty propDef = filePropDefResult.FilePropertyDefinition;

            propertiesList.Add(new FileProperty(propDef.PropId, propDef.PropSetId,
                    propDef.PropertyDataType,
                    prop.Value,
                    propDef.Name, propDef.DisplayName,
                    propDef.ReadWrite, propDef.CanRemove,
                    propDef.CanCreateNew,
                    propDef.Classification,
                    propDef.GlobalKey,
                    propDef.Tag,
                    propDef.ProviderId,
                    propDef.IsDefined,
                    propDef.Exception));
        }

        public FileProperties.FilePropertyDefinitionResult GetFilePropertyDefinition(string propId, string propSetId, DataTypeEnum dataType)
        {
            try
            {
                return FilePropertyConfiguration.GetFilePropertyDefinition(propId, propSetId, dataType, ProviderId);
            }
            catch (Exception exp)
            {
                Logging.LogError(exp.ToString(), null);
                throw;
            }
        }

        /// <summary>
        /// Resolves a custom property against the configured custom property set, but only if
        /// custom properties are supported and the data type is allowed. Otherwise it returns a
        /// failed result holding a placeholder. The placeholder is a Custom-classified, read-only,
        /// undefined property that uses the display name as id, name and display name, with an
        /// empty set id and the matching resource message as the exception.
        /// </summary>
        public FileProperties.FilePropertyDefinitionResult CreateCustomPropertyDefinition(string displayName, DataTypeEnum dataType)
        {
            try
            {
                string exceptionMessasge = null;
                if (FilePropertyConfiguration.CustomProperty.Supported == false)
                {
                    exceptionMessasge = Resource.CustomPropertyNotSupported;
                }
                else if (!FilePropertyConfiguration.CustomProperty.DataTypes.Contains(dataType))
                {
                    exceptionMessasge = Resource.CustomPropertyDataTypeNotSupported;
                }
                else
                {
                    return FilePropertyConfiguration.GetFilePropertyDefinition(displayName,
                                FilePropertyConfiguration.CustomProperty.PropertySetId,
                                dataType,
                                ProviderId);
                }
                return new FilePropertyDefinitionResult(new FileProperty(displayName, string.Empty, dataType, null, displayName,
                         displayName, ReadWriteEnum.Read, false, false, ClassificationEnum.Custom,
                         string.Empty, null, ProviderId, false, null), false, new Exception(exceptionMessasge));
            }
            catch (Exception exp)
            {
                Logging.LogError(exp.ToString(), null);
                throw;
            }
        }

        /// <summary>
        /// Custom properties are sent through the same abstract update as configured ones unless a
        /// subclass overrides this method.
        /// </summary>
        public virtual UpdateFilePropertiesResult CreateCustomFileProperties(SourceFile file, FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return UpdateFileProperties(file, fileProperties, propertyManagerInstance);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// The return value is passed to the FilePropertyCfgMgr constructor when the configuration
        /// is first built. The default is null.
        /// </summary>
        protected virtual ResourceManager GetCustomDisplayNameManager()
        {
            return null;
        }

        /// <summary>
        /// Tries the OS shell source first and falls back to the file source only when the shell is
        /// disabled or returns null. It also records which source won, but only when the caller
        /// requested that through a provider property.
        /// </summary>
        protected byte[] GetThumbnailPropertyValue(string fileName, ProviderPropertyManagerInstance propertyManagerInstance, List<ProviderPropertyResult> resultProps)
        {
            byte[] thumbnailValue = null;

            // When both sources are disabled, the method returns null immediately and adds no
            // result property.
            if (!FileThumbnailSourceCfg.Enabled && !WindowsShellThumbnailSourceCfg.Enabled)
                return thumbnailValue;

            string thumbnailSrc = string.Empty;
            if (WindowsShellThumbnailSourceCfg.Enabled)
            {
                short quality = WindowsShellThumbnailSourceCfg.OptimizedQuality;
                short maxImageSize = WindowsShellThumbnailSourceCfg.MaxSize;

                thumbnailSrc = "OS Shell";
                thumbnailValue = ThumbnailAndIconUtilities.GetThumbnailAsBytes(fileName, maxImageSize, quality);
            }

            if (thumbnailValue == null && FileThumbnailSourceCfg.Enabled)
            {
                thumbnailSrc = "File";
                thumbnailValue = GetThumbnailPropertyValueFromFile(fileName);

                // Bytes read from the file are re-encoded only when OptimizedQuality is above
                // zero. They are scaled to MaxSize, growing smaller images only if AllowScaleUp is
                // set, and then encoded at that quality. With quality 0, the file's bytes are
                // returned unchanged.
                if (thumbnailValue != null && FileThumbnailSourceCfg.OptimizedQuality > 0)
                {
                    using (Image image = ThumbnailAndIconUtilities.ConvertBytesToThumbnailImage(thumbnailValue) as Bitmap)
                    {
                        short quality = FileThumbnailSourceCfg.OptimizedQuality;
                        short maxImageSize = FileThumbnailSourceCfg.MaxSize;
                        bool allowScaleUp = FileThumbnailSourceCfg.AllowScaleUp;

                        using (Image scaledImage = ThumbnailAndIconUtilities.ScaleImage(image, maxImageSize, allowScaleUp))
                        {
                            thumbnailValue = ThumbnailAndIconUtilities.ConvertBitmapToOptimizedBytes(scaledImage as Bitmap, quality);
                        }
                    }
                }
            }

            // The source label reported is "OS Shell" or "File". For example, if the shell is
            // enabled but returns null and the file yields bytes, the label is "File".
            if (thumbnailValue != null && propertyManagerInstance.GetProperty(ProviderPropertyNames.FilePropertyThumbnailSourceCheck).GetValueAsBool())
            {
                resultProps.Add(new ProviderPropertyResult(
                                             ProviderPropertyNames.FilePropertyThumbnailSourceResult,
                                             thumbnailSrc,
                                             false,
                                             TraceEventType.Information,
                                             string.Empty));
            }

            return thumbnailValue;
        }

        /// <summary>
        /// The default returns null, so the file source never yields a thumbnail unless a subclass
        /// overrides this method.
        /// </summary>
        protected virtual byte[] GetThumbnailPropertyValueFromFile(string fileName)
        {
            return null;
        }
        #endregion
    }
}
