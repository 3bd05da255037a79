using System;
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using DynamoService;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    /// <summary>
    /// Options for DWF Generation
    /// </summary>
    public enum DwfGenerateOption
    {
        // Dont Create Dwf Visualization
        DONTCREATE,
        // Create DWF By Job
        CREATEBYJOB,
        // Create DWF Now
        CREATENOW,
        None = DONTCREATE,
        Job = CREATEBYJOB,
        Now = CREATENOW,
        AttachOnJob = CREATEBYJOB,
        AttachNow = CREATENOW,
        // Create by job: the one option that needs the job server
        Right = CREATEBYJOB,
    }

    /// <summary>
    /// Says whether sheets are added by a job or at once, the same way DwfGenerateOption works for
    /// visualization.
    /// </summary>
    public enum AddSheetsOption
    {
        // Create Sheet By Job;
        CREATEBYJOB,
        // Create Sheet Now;
        CREATENOW,
    }

    /// <summary>
    /// Provide read-write access to all preferences that are to be saved between evocations
    /// </summary>
    public interface IAppPreferences
    {

        #region "AppPreferences"

        /// <summary>
        /// The status of "Create Visualization File for ..."
        /// </summary>
        DwfGenerateOption VisualizationAttachmentStatus { get; set; }

        /// <summary>
        /// Gets or sets the status of "Add Sheets" in the menu
        /// </summary>
        AddSheetsOption AddSheetsStatus { get; set; }

        /// <summary>
        /// The value of the "Create this visualization file for all named standard views" checkbox to be saved
        /// </summary>
        bool CreateVisualizationFileForAll { get; set; }

        /// <summary>
        /// The value of the "Automatically Check in after Synchronize doc with Central" checkbox to be saved
        /// </summary>
        bool AutomaticallyCheckInAfterSyncToCentral { get; set; }

        /// <summary>
        /// The value of the "Exclude following file types from publishing and check-in" checkbox to be saved
        /// </summary>
        bool ExcludeFilesWithExtensions { get; set; }

        /// <summary>
        /// The value of the "Exclude all linked files from publishing and check-in" checkbox to be saved
        /// </summary>
        bool ExcludeLinkedFiles { get; set; }

        /// <summary>
        /// The value of the "File types to exclude" box to be saved
        /// </summary>
        List<string> FileExtensionsToExclude { get; set; }

        /// <summary>
        /// The value of the "Upload on File Close" checkbox to be saved
        /// </summary>
        bool UploadOnClose { get; set; }

        /// <summary>
        /// The value of the "Upload after "N" Hours on File Sync" checkbox to be saved
        /// </summary>
        bool UploadEveryNHoursOnSync { get; set; }

        /// <summary>
        /// The value of the "Ignore Check For Machine Name and User Name matches in Check In Activity" checkbox to be saved
        /// </summary>
        bool IgnoreCheckInMachineNameValidation { get; set; }

        /// <summary>
        /// The value of the "N Hours" value to be saved
        /// </summary>
        int UploadEveryNHoursOnSyncHours { get; set; }

        /// <summary>
        /// Temporarily overriding the used filter in after calling a dialog
        /// </summary>
        /// <param name="dialogType">Type of the dialog, corresponding to the tag in the resx values </param>
        /// <param name="filter">the used filter</param>
        void SetLastUsedFilter(string dialogType, string filter);

        /// <summary>
        /// return the used filter of the last dialog of the given type
        /// </summary>
        /// <param name="dialogType">Type of the dialog corresponding to a resx tag</param>
        /// <returns>the filter string including the m$ indicator</returns>
        string GetLastUsedFilter(string dialogType);

        /// <summary>
        /// Temporarily overriding the used folder in after calling a dialog
        /// </summary>
        /// <param name="dialogType">Type of the dialog, corresponding to the tag in the resx values </param>
        /// <param name="location">the used filter</param>
        void SetLastUsedLocation(String dialogType, String location);

        /// <summary>
        /// return the folder of the last dialog of the given type
        /// </summary>
        /// <param name="dialogType">Type of the dialog corresponding to a resx tag</param>
        /// <returns>last folder used</returns>
        string GetLastUsedLocation(string dialogType);

        #endregion

        /// <summary>
        /// Used For Insert Sheets to Sheet Sets
        /// </summary>
        RevitPublishOption AddSheetsPublishOption { get; set; }

        #region FamilyPrefereces

        /// <summary>
        /// Saved family searches kept between sessions.
        /// </summary>
        List<FSSavedSearch> SavedFamilySearches { get; set; }

        #endregion

    }
}
