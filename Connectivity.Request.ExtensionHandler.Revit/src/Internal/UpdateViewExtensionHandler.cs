namespace Connectivity.Request.ExtensionHandler.Revit.Internal
{
    #region Using Directives
    
    using System;
    using System.Collections.Generic;
    using System.IO;

    using ACET = Autodesk.Connectivity.WebServices;

    using Connectivity.Request.Runtime;
    using Connectivity.Services.Document;
    using Connectivity.Request.Common.Currency;
    using Connectivity.Request.Document.Services;
    using Connectivity.Request.Document.Currency;
    using Connectivity.Request.Document.Currency.ExtensionHandler;

    using Autodesk.Revit.IO;


    using DynamoService;
    using DWFGenerator;
    using DWFGenerator.DWFLibrary.Utils;
    using Autodesk.Vault.EdmAddIn.Revit;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

    #endregion

    /// <summary>
    /// Also covers "adsk", unlike the open and command handlers.
    /// </summary>
    [ExtensionHandler(new string[] 
		{   "rvt"
			, "rfa"
            , "rte"
			, "adsk"
		}, FileOwner = FileOwner.Autodesk)]
    public class UpdateViewExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.IUpdateViewExtensionHandler
    {
        /// <summary>
        /// The dependents files found for the specific revit file.
        /// </summary>
        private List<FileOperationRecord> m_dependents;

        /// <summary>
        /// This method is called to check whether this file can be update viewed
        /// For revit files, we always return true.
        /// </summary>
        /// <param name="fv"></param>
        /// <returns></returns>
        bool IUpdateViewExtensionHandler.CanUpdateView(FileVersion fv)
        {
            return true;
        }

        /// <summary>
        /// This method is called to get the restricitons for this file.
        /// But we always return empty restrictions.
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="fv"></param>
        /// <param name="supportsRevision"></param>
        /// <param name="includeHidden"></param>
        /// <param name="projectFileVersionId"></param>
        /// <returns></returns>
        public List<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden, long projectFileVersionId)
        {
            return new List<RestrictionReasonPair>();
        }

        /// <summary>
        /// This method is called to get the dependents for the specific file.
        /// 
        /// Retrieve the dependents for the specific file, 
        /// and retrieve the dependents' dependents recursively
        /// 
        /// Metadata of the dependent are also saved in the m_dependents
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="fv"></param>
        /// <param name="supportsRevision"></param>
        /// <param name="includeHidden"></param>
        /// <returns></returns>
        List<FileOperationRecord> IUpdateViewExtensionHandler.GetChildDependents(
            RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden)
        {
            m_dependents = UpdateViewHelper.GetDependents(rContext, fv, supportsRevision, includeHidden);
            return m_dependents;
        }

        /// <summary>
        /// This method is called to download the dependents
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="downloadPath"></param>
        void IUpdateViewExtensionHandler.DownloadDependents(RequestContext rContext, string downloadPath)
        {
            // The callback fills local paths for the same m_dependents list and forces path-map
            // resolution.
            UpdateViewHelper.DownloadDependents(
                    rContext
                    , m_dependents
                    , downloadPath
                    , new Action<RequestContext, FileResolutionSettings, string>
                                    (FillLocalPathAndPathMapHandler));
        }

        CreateDwfFileResult IUpdateViewExtensionHandler.CreateDwfFile(RequestContext rContext, FileOperationRecord file, string workingFolder)
        {
            CreateDwfFileResult result = new CreateDwfFileResult();
            // A missing source file is reported as an I/O read failure without calling the
            // generator.
            if (!System.IO.File.Exists(file.LocalPath))
            {
                result.DwfGeneratorResult = new DWFGeneratorResult(DWFGeneratorStatusEnum.FAILED_IO_CANT_READ_SOURCE);
                return result;
            }

            RevitPublishOption revitPublishOption = null;
            // The stored options are expected to be a Revit2012Option. Any other type makes the
            // cast null, and the next lines throw outside the try.
            Revit2012Option publishOption = PublishOptionsManager.Instance.GetPublishOptions(OptionCategory.Revit) as Revit2012Option;
            revitPublishOption = new RevitPublishOption(); 
            revitPublishOption.ExportingArea = publishOption.ExportingArea;
            revitPublishOption.ExportObjectData = publishOption.ExportObjectData;
            revitPublishOption.StopOnError = publishOption.StopOnError;
            revitPublishOption.DrawingOrientation = (int)publishOption.DrawingOrientation;
            revitPublishOption.RevitImageFormat = (int)publishOption.RevitImageFormat;
            revitPublishOption.RevitImageQuality = (int)publishOption.RevitImageQuality;
            revitPublishOption.RevitPaperFormat = (int)publishOption.RevitPaperFormat;
            revitPublishOption.RevitViewsSelectType = (int)publishOption.RevitViewsSelectType;
            revitPublishOption.DwfType = (int)publishOption.DWFType;

            try
            {
                FileInfo fi = new FileInfo(file.LocalPath);
                string temporaryFolder = fi.Directory.FullName;
                // The DWF file is written next to the source file, keeping its full name, so
                // "a.rvt" becomes "a.rvt.dwf", or "a.rvt.dwfx" for the DWFx type.
                string dwfFileName = fi.Name + ".dwf";
                if(publishOption.DWFType == DWFTypeEnum.DWFx)
                {
                    dwfFileName = fi.Name + ".dwfx";
                }
                string dwfPathName = Path.Combine(temporaryFolder, dwfFileName);

                IDynamoServiceManager irServer = ClassFactory.Resolve<IDynamoServiceManager>();
                irServer.GetDynamoServer().CreateDWF(
                                file.LocalPath,
                                dwfPathName,
                                revitPublishOption);

                result.DwfGeneratorResult = new DWFGeneratorResult(DWFGeneratorStatusEnum.SUCCESS_SO_FAR_SO_GOOD, dwfPathName);
            }
            catch (DynamoServiceException ex)
            {
                // The generator's message is recorded as a restriction under the file version
                // name. Other exceptions produce only the internal status.
                result.Restrictions.Add(file.FileVersion.Name, ex.Message);
                result.DwfGeneratorResult = new DWFGeneratorResult(DWFGeneratorStatusEnum.INTERNAL);
            }
            catch (Exception)
            {
                result.DwfGeneratorResult = new DWFGeneratorResult(DWFGeneratorStatusEnum.INTERNAL);
            }

            return result;
        }
        /// <summary>
        /// Backend to set the LocalPath with download path and
        /// create file path mapping in the temporary folder
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="resolveSettings"></param>
        /// <param name="downloadPath"></param>
        private void FillLocalPathAndPathMapHandler(RequestContext rContext, FileResolutionSettings resolveSettings, string downloadPath)
        {
            UpdateViewHelper.FillLocalPathAndPathMap(rContext, m_dependents, resolveSettings, downloadPath);
            // Set after the path map is filled so that the map is resolved even when it would
            // otherwise be skipped.
            resolveSettings.ForceResolveOfPathMap = true;
        }
    }
}
