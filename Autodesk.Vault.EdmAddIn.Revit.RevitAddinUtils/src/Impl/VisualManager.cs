using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.Exceptions;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;
using DynamoService;
using System;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    #region Implementation

    /// <summary>
    /// Decides whether a viewable drawing file is made for an uploaded design file, and makes it
    /// either through a job server or locally.
    /// </summary>
    [ActiveClass(typeof(IVisualManager))]
    public class VisualManager : IVisualManager
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="revitApp"></param>
        /// <param name="jobProcessor"></param>
        /// <param name="vaultOption"></param>
        /// <param name="revitDynamo"></param>
        /// <param name="vaultFile"></param>
        /// <param name="fileSystem"></param>
        /// <param name="revitDoc"></param>

        public VisualManager(IRevitApplication revitApp,
                             IJobProcessor jobProcessor,
                             IVaultOption vaultOption,
                             IRevitDynamo revitDynamo,
                             IVaultFile vaultFile,
                             IFileSystem fileSystem,
                             IRevitDoc revitDoc)
        {
            _revitApp = revitApp;
            _jobProcessor = jobProcessor;
            _vaultOption = vaultOption;
            _revitDynamo = revitDynamo;
            _vaultFile = vaultFile;
            _fileSystem = fileSystem;
            _revitDoc = revitDoc;
        }

        #endregion constructor

        #region Public methods

        /// <summary>
        /// Visualize file
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="file"></param>
        /// <param name="localFilePath"></param>
        /// <param name="vizOptions"></param>
        /// <param name="checkOutComments"></param>
        /// <param name="checkInComments"></param>
        /// <param name="isRootSourceFile"></param>
        /// <returns></returns>
        public bool VisualizeFile(Folder folder, File file, string localFilePath, VizOptions vizOptions, string checkOutComments, string checkInComments, bool isRootSourceFile)
        {
            // Every failure, including exceptions, ends as false so an upload is never undone by a
            // failed visualization.
            try
            {
                // check if we should generate the dwf for that specific file.
                // if dwfOption is none, then we do not generate dwf file. 
                // if CreateVisualFileForAll is false, and the file is not root source design file, which means we will not generate the dwf for that file. 
                if (vizOptions.DwfOption == DwfGenerateOption.DONTCREATE)
                {
                    return false;
                }

                if (file == null)
                {
                    return false;
                }

                // With CreateVisualFileForAll off, only the root source file gets a visualization.
                if ((vizOptions.CreateVisualFileForAll == false) && (isRootSourceFile == false))
                {
                    return false;
                }


                if (!_revitApp.IsExportableRevitFile(file.Name))
                {
                    return false;  //not revit rvt,rfa,rte file
                }

                if (vizOptions.DwfOption == DwfGenerateOption.CREATEBYJOB)
                {
                    string fileExtension = System.IO.Path.GetExtension(file.Name).Trim('.');
                    CIPUtilities.Instance.RecordSimpleWaypoint(WAYPOINT_VISUALIZATION_SEND_JOB, ATTRIBUTE_FILE_EXTENSION, fileExtension);

                    try
                    {
                        // A job already queued for this file counts as success, so the duplicate
                        // exception is ignored and true is returned.
                        _jobProcessor.AddCreateDwfJob(file);
                    }
                    catch (JobProcessorDuplicateJobException)
                    {
                        // do nothing, continue 
                    }
                    return true; //create job succeed

                }
                else if (vizOptions.DwfOption == DwfGenerateOption.CREATENOW)
                {
                    string fileExtension = System.IO.Path.GetExtension(file.Name).Trim('.');
                    CIPUtilities.Instance.RecordSimpleWaypoint(WAYPOINT_VISUALIZATION_CREATE_LOCALLY, ATTRIBUTE_FILE_EXTENSION, fileExtension);
                    using (TempFolderScope tempFolder = new TempFolderScope())
                    {
                        RevitPublishOption publishOption = _vaultOption.GetRevitPublishOptions();
                        // if the file is on remote side, currently revit cannot detect the transmission file if the file is on remote site, so we need to copy the file to local and call createvizfile again.
                        string targetFilePath = GetFilePathForCreateViz(localFilePath, tempFolder.Directory.FullName);
                        if (string.IsNullOrEmpty(targetFilePath))
                        {
                            return false;
                        }

                        // The temp folder scope must stay open until the upload below, because the
                        // created file is expected to live inside it.
                        string tempDWFFile = _revitDynamo.CreateVizFile(targetFilePath, publishOption);
                        if (string.IsNullOrEmpty(tempDWFFile))
                        {
                            return false;  //create viz file failed.
                        }
                        else
                        {
                            //upload the created file to the server.
                            File createdDWFFile = _vaultFile.AddFile(
                                folder,
                                tempDWFFile,
                                checkOutComments,
                                checkInComments,
                                null,
                                null,
                                Autodesk.Connectivity.WebServices.FileClassification.DesignVisualization,
                                true,
                                false);
                            // The attachment links the source version to the new visualization
                            // version; if the upload returned null no attachment is made and the
                            // method ends false.
                            if (createdDWFFile != null)
                            {
                                Logger.LogInformation($"Client side - AddDesignVisualizationFileAttachment");
                                _vaultFile.AddDesignVisualizationFileAttachment(file.FileVersion, createdDWFFile.FileVersion);

                                //by default we keep latest copy in the caller's work folder, so do not work folder file here
                                return true; //create eDrawings file now succeed
                            }
                        }
                    }
                }

                return false; //one of cases: job does not exist, job fails, or the user cancels the operation.
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Get the file path for create the viz
        /// </summary>
        /// <param name="localFilePath"></param>
        /// <param name="targetFolderPath"></param>
        /// <returns></returns>
        private string GetFilePathForCreateViz(string localFilePath, string targetFolderPath)
        {
            try
            {
                // Only Revit Server paths need a local copy; any other path is returned unchanged.
                if (_revitDoc.IsRevitServerPath(localFilePath))
                {
                    //move local file to the root path of the tempDir folder
                    if (!_fileSystem.FolderExists(targetFolderPath))
                    {
                        _fileSystem.CreateFolder(targetFolderPath);
                    }
                    // The check repeats after creation so a folder that could not be made yields
                    // an empty path instead of a copy into nowhere.
                    if (!_fileSystem.FolderExists(targetFolderPath))
                    {
                        return string.Empty;
                    }

                    string targetFilePath = _fileSystem.CombinePath(targetFolderPath, _fileSystem.GetFileName(localFilePath));
                    _revitDynamo.CopyModel(localFilePath, targetFilePath, true);
                    // The copy result is confirmed by checking the file exists, since CopyModel's
                    // outcome is not otherwise used.
                    if (_fileSystem.FileExists(targetFilePath))
                    {
                        localFilePath = targetFilePath;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }

            }
            catch (Exception)
            {
                return string.Empty;
            }

            return localFilePath;
        }
        #endregion

        #region Private constants

        static readonly string WAYPOINT_VISUALIZATION_CREATE_LOCALLY = "RevitVault.Visualization.CreateLocally";
        static readonly string WAYPOINT_VISUALIZATION_SEND_JOB = "RevitVault.Visualization.SendToJobServer";

        static readonly string ATTRIBUTE_FILE_EXTENSION = "RevitVault.FileExtension";

        #endregion

        #region Private member variables

        IRevitApplication _revitApp;
        IJobProcessor _jobProcessor;
        IVaultOption _vaultOption;
        IRevitDynamo _revitDynamo;
        IVaultFile _vaultFile;

        IFileSystem _fileSystem;
        IRevitDoc _revitDoc;

        #endregion
    }
    #endregion
}
