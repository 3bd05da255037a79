/*
 * Reads and writes summary and custom properties of SolidWorks documents through the document
 * manager, behind a lazily created singleton that checks on creation that the manager instance
 * exists. GetProperties opens the file with DocumentHelper, then gathers summary fields and
 * document-level custom properties into one shared list. Each property is resolved to a definition
 * by the FilePropertyCfgMgr before it is kept. UpdateProperties turns each requested value into a
 * string and sends it to one of five writable summary fields or to a custom property by its
 * property set id. It records one UpdatedFileProperty per request and saves the document once
 * after the loop. A failure on one property is recorded for that property and does not stop the
 * others.
 */
using CaldeLio.SWDMProvider.Enums;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.Configuration;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using JALVIREX.Addins.Common.Utils;
using JALVIREX.SDK.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JALVIREX.Addins.FileServices.SolidWorks
{
    /// <summary>
    /// Implementation for handling of Solidworks File Properties
    /// </summary>
    public class FilePropertyService
    {
        /// <summary>
        /// Numbering starts at 2 and each later member counts up by one, so Subject is 3, Author 4,
        /// Keywords 5, Comments 6, Template 7 and DocSecurity 19. Property ids in definitions are
        /// matched against these numbers written as text, such as "4" for Author.
        /// </summary>
        internal enum SummaryInfoProperty : long
        {
            PIDSI_Title = 2,
            PIDSI_Subject,
            PIDSI_Author,
            PIDSI_Keywords,
            PIDSI_Comments,
            PIDSI_Template,
            PIDSI_LastAuthor,
            PIDSI_RevisionNumber,
            PIDSI_EditTime,
            PIDSI_Lastprinted,
            PIDSI_Created,
            PIDSI_LastSaved,
            PIDSI_PageCount,
            PIDSI_WordCount,
            PIDSI_CharCount,
            PIDSI_Thumbnail,
            PIDSI_AppName,
            PIDSI_DocSecurity
        }

        //Constructor
        private FilePropertyService()
        {
            // Any exception raised while touching the document manager instance, including the one
            // thrown when it is null, is replaced by a new exception that carries the same
            // resource message.
            try
            {
                if (CaldeLio.SWDMProvider.DocumentManager.Instance == null)
                {
                    throw new Exception(Resource.SolidworksDocumentManagerLoadError);
                }
            }
            catch (Exception)
            {
                throw new Exception(Resource.SolidworksDocumentManagerLoadError);
            }
        }

        /// <summary>
        /// Lazy runs the constructor at most once, even on concurrent first access. Because the
        /// factory can throw, Lazy keeps that exception and throws it again on every later read of
        /// Instance, so a failed manager check is not retried.
        /// </summary>
        static readonly Lazy<FilePropertyService> _lazy =
            new Lazy<FilePropertyService>(() => new FilePropertyService());

        public static FilePropertyService Instance
        {
            get { return _lazy.Value; }
        }


        /// <summary>
        /// Gets the File properties
        /// </summary>
        /// <param name="file">source file</param>
        /// <param name="propertyManagerInstance"></param>
        /// <param name="propertyCfg"></param>
        /// <param name="providerId"></param>
        /// <returns></returns>
        public GetFilePropertiesResult GetProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance, FilePropertyCfgMgr propertyCfg, string providerId)
        {
            // Both argument checks run before the file is opened, so a null argument throws
            // instead of returning an error result.
            if (propertyManagerInstance == null)
            {
                throw new ArgumentNullException("propertyManagerInstance");
            }

            if (null == propertyCfg)
            {
                throw new ArgumentNullException("propertyCfg");
            }

            List<FileProperty> fileProps = new List<FileProperty>();

            DocumentHelper docHelper = null;
            try
            {
                docHelper = new DocumentHelper(file.FileName, true);
            }
            catch (Exception ex)
            {
                // When the file cannot be opened, the result carries no properties,
                // ProcessedWithErrors and the exception instead of throwing.
                return new GetFilePropertiesResult(null, null, ProcessedStatus.ProcessedWithErrors, ex);
            }

            // The using block disposes the helper on every path out of it, including the early
            // return in the catch below.
            using (docHelper)
            {
                try
                {
                    // Summary properties must come first, because the second pass in
                    // GetSummaryProperties skips ids already in fileProps. An exception from
                    // either call drops every property collected so far.
                    GetSummaryProperties(propertyCfg, providerId, fileProps, docHelper);
                    GetCustomProperties(propertyCfg, providerId, fileProps, docHelper);
                }
                catch (Exception ex)
                {
                    return new GetFilePropertiesResult(null, null, ProcessedStatus.ProcessedWithErrors, ex);
                }
            }

            // The success result carries every collected property and no exception.
            return new GetFilePropertiesResult(fileProps.ToArray(), null, ProcessedStatus.Processed, null);
        }

        public UpdateFilePropertiesResult UpdateProperties(SourceFile file, FileProperty[] fileProperties,
            FilePropertyServiceBase filePropSvc, ProviderPropertyManagerInstance propertyManagerInstance, FilePropertyCfgMgr propertyCfg)
        {
            List<UpdatedFileProperty> updatedFileProperties = new List<UpdatedFileProperty>();
            List<ProviderPropertyResult> providerPropertyResult = new List<ProviderPropertyResult>();

            Exception exDocManager = null;
            // A null or empty request returns Processed with empty arrays and never opens the
            // file.
            if (null == fileProperties || fileProperties.Count() < 1)
            {
                return new UpdateFilePropertiesResult(updatedFileProperties.ToArray(), providerPropertyResult.ToArray(), ProcessedStatus.Processed, exDocManager);
            }

            DocumentHelper docHelper = null;
            try
            {
                // The helper is opened with false as its second argument, while the read path
                // passes true.
                docHelper = new DocumentHelper(file.FileName, false);
            }
            catch (Exception ex)
            {
                return new UpdateFilePropertiesResult(updatedFileProperties.ToArray(), providerPropertyResult.ToArray(), ProcessedStatus.ProcessedWithErrors, ex);
            }

            using (docHelper)
            {
                try
                {
                    foreach (var fileProperty in fileProperties)
                    {
                        try
                        {
                            // A property is written only when it is marked ReadAndWrite. Anything
                            // else is recorded as Failed with the not-supported message and the
                            // loop moves on.
                            if (fileProperty.ReadWrite != ReadWriteEnum.ReadAndWrite)
                            {
                                updatedFileProperties.Add(CreateUpdatedFileProperty(fileProperty, FileState.Failed,
                                    string.Empty, new Exception(Resource.UpdatePropertyFailed_UpdateNotSupported)));
                                continue;
                            }

                            UpdatedFileProperty updatedFileProperty;

                            string newPropValue = string.Empty;
                            // A null value becomes an empty string. Numbers are formatted with the
                            // invariant culture, so 1.5 becomes "1.5" on any machine. Dates use
                            // the current culture, so their text depends on the thread's culture
                            // settings.
                            switch (fileProperty.PropertyDataType)
                            {
                                case DataTypeEnum.Numeric:
                                    newPropValue = fileProperty.Value == null ? string.Empty : Convert.ToString(fileProperty.Value, CultureInfo.InvariantCulture);
                                    break;
                                case DataTypeEnum.DateTime:
                                    newPropValue = fileProperty.Value == null ? string.Empty : Convert.ToString(fileProperty.Value, CultureInfo.CurrentCulture);
                                    break;
                                default:
                                    newPropValue = fileProperty.Value == null ? string.Empty : fileProperty.Value.ToString();
                                    break;
                            }


                            //Title: 2
                            //Subject: 3
                            //Author: 4
                            //KeyWords: 5
                            //Comments: 6
                            var propertyDefinitionResult = propertyCfg.GetFilePropertyDefinition(fileProperty.PropId, fileProperty.PropSetId, fileProperty.PropertyDataType, fileProperty.ProviderId);
                            // When the definition lookup fails, the property is recorded as Failed
                            // with the lookup's own exception.
                            if (!propertyDefinitionResult.Success)
                            {
                                updatedFileProperties.Add(CreateUpdatedFileProperty(fileProperty, FileState.Failed,
                                    string.Empty, propertyDefinitionResult.Exception));
                                continue;
                            }

                            // The property set id is compared without regard to case, so either
                            // spelling of the summary id routes here.
                            if (string.Compare(propertyDefinitionResult.FilePropertyDefinition.PropSetId, PropertySetIdDefinitions.MicrosoftSummaryId, true) == 0)
                            {
                                // The definition's PropId text must exactly equal the enum number
                                // as text. For example, Author matches only "4", so "04" falls
                                // through to the not-supported branch.
                                if (propertyDefinitionResult.FilePropertyDefinition.PropId.Equals(((long)SummaryInfoProperty.PIDSI_Author).ToString()))
                                {
                                    // ShouldUpdateProperty always builds the result entry but
                                    // returns true only when the value differs, so an unchanged
                                    // field is reported as NotProcessed and is not written.
                                    if (ShouldUpdateProperty(docHelper.m_document.Author, newPropValue, fileProperty, out updatedFileProperty))
                                    {
                                        docHelper.m_document.Author = newPropValue;
                                    }
                                    updatedFileProperties.Add(updatedFileProperty);

                                }
                                else if (propertyDefinitionResult.FilePropertyDefinition.PropId.Equals(((long)SummaryInfoProperty.PIDSI_Comments).ToString()))
                                {
                                    if (ShouldUpdateProperty(docHelper.m_document.Comments, newPropValue, fileProperty, out updatedFileProperty))
                                    {
                                        docHelper.m_document.Comments = newPropValue;
                                    }
                                    updatedFileProperties.Add(updatedFileProperty);
                                }
                                else if (propertyDefinitionResult.FilePropertyDefinition.PropId.Equals(((long)SummaryInfoProperty.PIDSI_Keywords).ToString()))
                                {
                                    if (ShouldUpdateProperty(docHelper.m_document.Keywords, newPropValue, fileProperty, out updatedFileProperty))
                                    {
                                        docHelper.m_document.Keywords = newPropValue;
                                    }
                                    updatedFileProperties.Add(updatedFileProperty);
                                }
                                else if (propertyDefinitionResult.FilePropertyDefinition.PropId.Equals(((long)SummaryInfoProperty.PIDSI_Subject).ToString()))
                                {
                                    if (ShouldUpdateProperty(docHelper.m_document.Subject, newPropValue, fileProperty, out updatedFileProperty))
                                    {
                                        docHelper.m_document.Subject = newPropValue;
                                    }
                                    updatedFileProperties.Add(updatedFileProperty);
                                }
                                else if (propertyDefinitionResult.FilePropertyDefinition.PropId.Equals(((long)SummaryInfoProperty.PIDSI_Title).ToString()))
                                {
                                    if (ShouldUpdateProperty(docHelper.m_document.Title, newPropValue, fileProperty, out updatedFileProperty))
                                    {
                                        docHelper.m_document.Title = newPropValue;
                                    }
                                    updatedFileProperties.Add(updatedFileProperty);
                                }
                                else
                                {
                                    // Summary ids other than the five above, such as LastAuthor
                                    // (8) or Created (12), can be read but cannot be written here.
                                    updatedFileProperties.Add(CreateUpdatedFileProperty(fileProperty, FileState.Failed,
                                    string.Empty, new Exception(Resource.UpdatePropertyFailed_UpdateNotSupported)));
                                }
                            }
                            else if (string.Compare(propertyDefinitionResult.FilePropertyDefinition.PropSetId, PropertySetIdDefinitions.CustomPropertySetId, true) == 0)
                            {
                                // The custom-property path adds its own result entry, so nothing
                                // is added here.
                                CreateOrUpdateCustomProperty(updatedFileProperties, docHelper, fileProperty, newPropValue);
                            }
                            else
                            {
                                updatedFileProperties.Add(CreateUpdatedFileProperty(fileProperty, FileState.Failed,
                                    string.Empty, new Exception(Resource.UpdatePropertyFailed_UpdateNotSupported)));
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception from one property is recorded against that property
                            // only, and the loop continues with the next one.
                            updatedFileProperties.Add(CreateUpdatedFileProperty(fileProperty, FileState.Failed,
                                string.Empty, ex));
                        }
                    }

                    //Save SolidWorks file
                    docHelper.Save();
                }
                catch (Exception ex)
                {
                    // An exception that escapes the loop, or one from Save, is caught here.
                    // Per-property results gathered so far are still returned, and the overall
                    // status becomes ProcessedWithErrors. Save runs even when no property was
                    // changed.
                    exDocManager = ex;
                }
            }

            return new UpdateFilePropertiesResult(updatedFileProperties.ToArray(), providerPropertyResult.ToArray(), exDocManager == null ? ProcessedStatus.Processed : ProcessedStatus.ProcessedWithErrors, exDocManager);
        }

        /// <summary>
        /// Adds exactly one entry to fileProps for the given property on every path, whether it is
        /// Updated, NotProcessed or Failed, including when an exception occurs.
        /// </summary>
        private void CreateOrUpdateCustomProperty(List<UpdatedFileProperty> fileProps, DocumentHelper docHelper, FileProperty fileSourceProperty, string newPropValue)
        {
            try
            {
                //Custom property
                CaldeLio.SWDMProvider.CustomProperty[] currentProps = docHelper.m_document.GetCustomProperties();
                // Unsupported data types are reported as Failed with a description and no
                // exception, before the document is changed.
                var customInfoTypeEnumVal = getCustomInfoTypeEnum(fileSourceProperty.PropertyDataType);
                if (customInfoTypeEnumVal == CustomInfoType.Unknown)
                {
                    fileProps.Add(CreateUpdatedFileProperty(fileSourceProperty, FileState.Failed, Resource.FilePropertyUnknownDatatype, null));
                    return;
                }

                bool boolValue;
                //check for invalid boolean value
                if (customInfoTypeEnumVal == CustomInfoType.YesOrNo
                    && !bool.TryParse(newPropValue.ToLower(), out boolValue))
                {
                    fileProps.Add(CreateUpdatedFileProperty(fileSourceProperty, FileState.Failed, Resource.FilePropertyInvalidBooleanValue, null));
                    return;
                }

                // An existing property matches only if both Name and type are equal, compared by
                // ordinal name. A same-named property of another type is not found here and falls
                // through to the create branch. A newly created property is named from
                // DisplayName.
                var property = (currentProps == null ? null : currentProps.FirstOrDefault(x => x.Name.Equals(fileSourceProperty.Name) && x.Type.Equals(customInfoTypeEnumVal)));
                // The compare is case-sensitive and culture-aware, so "abc" against "ABC" counts
                // as a change and is written. An equal value is reported as NotProcessed.
                if (property != null)
                {
                    //valid only if it isnt equal an already existed property
                    if (string.Compare(property.StringValue, newPropValue) == 0)
                    {
                        fileProps.Add(CreateUpdatedFileProperty(fileSourceProperty, FileState.NotProcessed, Resource.UpdatePropertyNotProcessed_SameValueForUpdate, null));
                    }
                    else
                    {
                        //modify
                        CaldeLio.SWDMProvider.CustomProperty custom = new CaldeLio.SWDMProvider.CustomProperty(fileSourceProperty.Name,
                            customInfoTypeEnumVal, newPropValue);
                        // The replacement keeps the matched property's Name and type, and only its
                        // value changes.
                        docHelper.m_document.SetCustomProperty(custom);

                        fileProps.Add(CreateUpdatedFileProperty(fileSourceProperty, FileState.Updated, string.Empty, null));
                    }
                }
                else if (fileSourceProperty.CanCreateNew)
                {
                    //add new property
                    CaldeLio.SWDMProvider.CustomProperty custom = new CaldeLio.SWDMProvider.CustomProperty(fileSourceProperty.DisplayName,
                        customInfoTypeEnumVal, newPropValue);

                    // AddCustomProperty returns false instead of throwing when the property cannot
                    // be added, and that false is reported as Failed with AddCustomPropertyFailed.
                    bool isSuccess = docHelper.m_document.AddCustomProperty(custom);

                    if (isSuccess)
                    {
                        fileProps.Add(CreateUpdatedFileProperty(fileSourceProperty, FileState.Updated, string.Empty, null));
                    }
                    else
                    {
                        fileProps.Add(CreateUpdatedFileProperty(fileSourceProperty, FileState.Failed, Resource.AddCustomPropertyFailed, null));
                    }
                }
                else
                {
                    // A property that does not exist and whose configuration forbids creation is
                    // reported as Failed, and the document is left unchanged.
                    fileProps.Add(CreateUpdatedFileProperty(fileSourceProperty, FileState.Failed, Resource.Config_CanCreateNewIsFalse, null));
                }
            }
            catch (Exception ex)
            {
                // This also catches exceptions from reading the current custom properties, so that
                // failure is recorded per property and does not abort the whole update.
                fileProps.Add(CreateUpdatedFileProperty(fileSourceProperty, FileState.Failed, string.Empty, ex));
            }
        }

        /// <summary>
        /// Equals is an ordinal, case-sensitive comparison, so "Title" against "title" counts as a
        /// difference and leads to a write.
        /// </summary>
        private bool ShouldUpdateProperty(string source, string destination, FileProperty fileProperty, out UpdatedFileProperty updatedFileProperty)
        {
            if (source.Equals(destination))
            {
                updatedFileProperty = CreateUpdatedFileProperty(fileProperty, FileState.NotProcessed, Resource.UpdatePropertyNotProcessed_SameValueForUpdate, null);
                return false;
            }

            updatedFileProperty = CreateUpdatedFileProperty(fileProperty, FileState.Updated, string.Empty, null);
            return true;
        }

        /// <summary>
        /// A single place where all result entries are built, so each outcome of an update has the
        /// same shape: the source property, its state, a description and an optional exception.
        /// </summary>
        private UpdatedFileProperty CreateUpdatedFileProperty(FileProperty propDef, FileState status,
            string description, Exception ex)
        {
            return new UpdatedFileProperty(propDef, status, description, ex);
        }

        /// <summary>
        /// Gets Summary property
        /// </summary>
        /// <param name="propertyCfg"></param>
        /// <param name="providerId"></param>
        /// <param name="fileProps"></param>
        /// <param name="docHelper"></param>
        private void GetSummaryProperties(FilePropertyCfgMgr propertyCfg, string providerId, List<FileProperty> fileProps, DocumentHelper docHelper)
        {
            // The known set is found by ordinal == on PropSetId, which is case-sensitive, unlike
            // the case-insensitive match in UpdateProperties.
            var summaryKnowPropSetConfig = propertyCfg.KnownPropertySetConfigurations.Values.FirstOrDefault(x => x.PropSetId == PropertySetIdDefinitions.MicrosoftSummaryId);

            if (null != summaryKnowPropSetConfig
                && null != summaryKnowPropSetConfig.FilePropDefs)
            {
                // Each configured summary property goes through a definition lookup and then a
                // value read. It is kept only when GetPropValue returns true, so ids with no
                // matching document field are left out.
                foreach (var knowFileProp in summaryKnowPropSetConfig.FilePropDefs)
                {
                    var filePropertyDefinitionResult = propertyCfg.GetFilePropertyDefinition(knowFileProp.Id, summaryKnowPropSetConfig.PropSetId, knowFileProp.DataType,
                        providerId);

                    if (filePropertyDefinitionResult.Success)
                    {
                        FileProperty fileProperty = filePropertyDefinitionResult.FilePropertyDefinition;
                        object propertyValue;
                        Exception ex;
                        if (GetPropValue(knowFileProp.Id, docHelper, out propertyValue, out ex))
                        {
                            fileProperty.Value = propertyValue;
                            if (ex != null)
                            {
                                // Only a thumbnail read can report an exception here. It is stored
                                // on the property, and the property is still returned, with a null
                                // value.
                                fileProperty.Exception = ex;
                            }
                            fileProps.Add(fileProperty);
                        }
                    }
                    else
                    {
                        // A failed lookup is passed to the shared handler, and the property is not
                        // added.
                        FilePropertyUtilily.HandleFilePropertyDefinitionResultException(filePropertyDefinitionResult.Exception, filePropertyDefinitionResult.FilePropertyDefinition);
                    }
                }
            }

            // When unknown sets are supported, every enum id not already read is tried as a String
            // property. For example, if only Title (2) and Author (4) are configured, this pass
            // tries 3, 5, 6, 8, 12, 13 and 17 successfully. Ids such as 7 or 19 have no document
            // field and are skipped after a logged warning.
            if (propertyCfg.UnknownPropertySetConfiguration.IsSupported)
            {
                // Each boxed enum value is unboxed straight to long, its underlying type, so
                // propId.ToString() gives the number, such as "2", rather than the member name.
                foreach (long propId in Enum.GetValues(typeof(SummaryInfoProperty)))
                {
                    //add un-defined property
                    if (!fileProps.Any(
                            x =>
                                x.PropSetId.Equals(PropertySetIdDefinitions.MicrosoftSummaryId) && x.PropId.Equals(
                                    propId.ToString())))
                    {
                        var filePropertyDefinitionResult = propertyCfg.GetFilePropertyDefinition(propId.ToString(), PropertySetIdDefinitions.MicrosoftSummaryId, DataTypeEnum.String,
                    providerId);

                        if (filePropertyDefinitionResult.Success)
                        {
                            FileProperty fileProperty = filePropertyDefinitionResult.FilePropertyDefinition;
                            object propertyValue;
                            Exception ex;
                            if (GetPropValue(propId.ToString(), docHelper, out propertyValue, out ex))
                            {
                                fileProperty.Value = propertyValue;
                                if (ex != null)
                                {
                                    fileProperty.Exception = ex;
                                }
                                fileProps.Add(fileProperty);
                            }
                        }
                        else
                        {
                            FilePropertyUtilily.HandleFilePropertyDefinitionResultException(filePropertyDefinitionResult.Exception, filePropertyDefinitionResult.FilePropertyDefinition);
                        }
                    }
                }
            }
        }

        private void GetConfigurationProperties(FilePropertyCfgMgr propertyCfg, string providerId, List<FileProperty> fileProps, DocumentHelper docHelper)
        {
            var configurationNames = docHelper.m_document.GetConfigurationNames();
            foreach (var configurationName in configurationNames)
            {

                var configProps = docHelper.m_document.GetConfiguration(configurationName).GetCustomProperties();
                if (configProps != null)
                {
                    foreach (var customProperty in configProps)
                    {
                        var filePropertyDefinitionResult = propertyCfg.GetFilePropertyDefinition(customProperty.Name,
                            PropertySetIdDefinitions.CustomPropertySetId,
                            getFilePropsDataTypeEnum(customProperty.Type), providerId);

                        if (filePropertyDefinitionResult.Success)
                        {
                            FileProperty fileProperty = filePropertyDefinitionResult.FilePropertyDefinition;
                            fileProperty.Value = customProperty.Value;
                            if (fileProperty.PropertyDataType == DataTypeEnum.Bool)
                            {
                                fileProperty.Value = fileProperty.Value.ToString().ToLower() == "yes";
                            }
                            fileProps.Add(fileProperty);
                        }
                        else
                        {
                            FilePropertyUtilily.HandleFilePropertyDefinitionResultException(filePropertyDefinitionResult.Exception, filePropertyDefinitionResult.FilePropertyDefinition);
                        }
                    }
                }
            }
        }

        private void GetCustomProperties(FilePropertyCfgMgr propertyCfg, string providerId, List<FileProperty> fileProps, DocumentHelper docHelper)
        {
            // Only document-level custom properties are read here. Each one is looked up by its
            // name in the custom property set, with its type mapped to a DataTypeEnum.
            var customProps = docHelper.m_document.GetCustomProperties();
            if (customProps != null)
            {
                foreach (var customProperty in customProps)
                {
                    // getFilePropsDataTypeEnum throws for any type outside its four cases. That
                    // exception escapes this method, and GetProperties then fails the whole read.
                    var filePropertyDefinitionResult = propertyCfg.GetFilePropertyDefinition(customProperty.Name,
                        PropertySetIdDefinitions.CustomPropertySetId,
                        getFilePropsDataTypeEnum(customProperty.Type), providerId);

                    if (filePropertyDefinitionResult.Success)
                    {
                        FileProperty fileProperty = filePropertyDefinitionResult.FilePropertyDefinition;
                        fileProperty.Value = customProperty.Value;
                        // Yes/no values become booleans by a lower-case compare with "yes", so
                        // "Yes" gives true, while "No" or "true" gives false.
                        if (fileProperty.PropertyDataType == DataTypeEnum.Bool)
                        {
                            fileProperty.Value = fileProperty.Value.ToString().ToLower() == "yes";
                        }
                        fileProps.Add(fileProperty);
                    }
                    else
                    {
                        FilePropertyUtilily.HandleFilePropertyDefinitionResultException(filePropertyDefinitionResult.Exception, filePropertyDefinitionResult.FilePropertyDefinition);
                    }
                }
            }
        }

        private bool GetPropValue(string id, DocumentHelper docHelper, out object propValue, out Exception exception)
        {
            SummaryInfoProperty fullEnum;
            propValue = null;
            exception = null;

            // Enum.TryParse accepts numeric text such as "4" as well as member names such as
            // "PIDSI_Author". Numeric text outside the defined values, such as "99", still parses
            // and reaches the default branch.
            if (Enum.TryParse(id, out fullEnum))
            {
                switch (fullEnum)
                {
                    case SummaryInfoProperty.PIDSI_Title:
                        propValue = docHelper.m_document.Title;
                        break;
                    case SummaryInfoProperty.PIDSI_Subject:
                        propValue = docHelper.m_document.Subject;
                        break;
                    case SummaryInfoProperty.PIDSI_Author:
                        propValue = docHelper.m_document.Author;
                        break;
                    case SummaryInfoProperty.PIDSI_Keywords:
                        propValue = docHelper.m_document.Keywords;
                        break;
                    case SummaryInfoProperty.PIDSI_Comments:
                        propValue = docHelper.m_document.Comments;
                        break;
                    case SummaryInfoProperty.PIDSI_LastAuthor:
                        propValue = docHelper.m_document.LastSavedBy;
                        break;
                    case SummaryInfoProperty.PIDSI_Created:
                        propValue = docHelper.m_document.CreationDate;
                        break;
                    case SummaryInfoProperty.PIDSI_LastSaved:
                        propValue = docHelper.m_document.LastSavedDate;
                        break;
                    // A thumbnail failure does not stop the read. The exception goes back through
                    // the out parameter and the method still returns true.
                    case SummaryInfoProperty.PIDSI_Thumbnail:
                        try
                        {
                            propValue = docHelper.m_document.GetPreview();
                        }
                        catch (Exception ex)
                        {
                            propValue = null;
                            exception = ex;
                        }
                        break;

                    default:
                        // Ids with no readable document field, such as Template or PageCount, log
                        // a warning and return false so the caller skips them.
                        Logging.LogWarning("Value of property : '" + fullEnum + "' doesn't exist.");
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps the four document custom-property types to framework data types. It is the reverse
        /// of getCustomInfoTypeEnum, and it throws InvalidCastException for any other type.
        /// </summary>
        private DataTypeEnum getFilePropsDataTypeEnum(CustomInfoType dataTypeEnum)
        {
            switch (dataTypeEnum)
            {
                case CustomInfoType.YesOrNo:
                    return DataTypeEnum.Bool;
                case CustomInfoType.Text:
                    return DataTypeEnum.String;
                case CustomInfoType.Date:
                    return DataTypeEnum.DateTime;
                case CustomInfoType.Number:
                    return DataTypeEnum.Numeric;
                default:
                    throw new InvalidCastException(Resource.FilePropertyUnknownDatatype);
            }
        }

        /// <summary>
        /// Maps framework data types back to custom-property types. It returns Unknown instead of
        /// throwing, so CreateOrUpdateCustomProperty can report the property as Failed with a
        /// description.
        /// </summary>
        private CustomInfoType getCustomInfoTypeEnum(DataTypeEnum dataTypeEnum)
        {
            switch (dataTypeEnum)
            {
                case DataTypeEnum.Bool:
                    return CustomInfoType.YesOrNo;
                case DataTypeEnum.DateTime:
                    return CustomInfoType.Date;
                case DataTypeEnum.Numeric:
                    return CustomInfoType.Number;
                case DataTypeEnum.String:
                    return CustomInfoType.Text;
                default:
                    return CustomInfoType.Unknown;
            }
        }
    }
}
