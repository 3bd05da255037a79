/*
 * Describes one Inventor reference from a parent file to a child file, carrying its status, type,
 * linkage, index and saved paths, and turns that status into a localized message and error flags
 * for display. InventorDependencyData adds a path-to-indices map to the generic dependency data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Inventor;
using System.IO;

namespace BulkUpload.Model
{
    public class InventorDependency : ChildDependency
    {
        public string Alias{get; private set;}
        public string RelativePath { get; private set; }
        public DependencyStatus Status { get; private set; }
        public DependencyType Type { get; private set; }
        public LinkageType LinkType { get; private set; }
        public int Index { get; private set; }

        public string OldPath { get; private set; }

        /// <summary>
        /// All properties have private setters, so a reference's values are fixed once constructed;
        /// LastSavedFullPath is assigned here but is not declared in this class.
        /// </summary>
        public InventorDependency(SourceFile file, string strLastSavedFullpath, string strOldPath, string strRelativePath, DependencyStatus status, int index, DependencyType type, string strAlias, LinkageType linktype)
            : base(file)
        {
            LastSavedFullPath = strLastSavedFullpath;
            OldPath = strOldPath;
            RelativePath = strRelativePath;
            Status = status;
            Index = index;
            Type = type;
            Alias = strAlias;
            LinkType = linktype;
        }

        /// <summary>
        /// Each of the eleven declared statuses maps to its own resource key; a value outside the
        /// enum matches no case and yields an empty string.
        /// </summary>
        public override String GetChildDependencyStatusString()
        {
            String strInfo = String.Empty;

            switch (Status)
            {
                case InventorDependency.DependencyStatus.enumUpToDateReference:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILE_UPTODATEREFERENCE");
                    break;
                case InventorDependency.DependencyStatus.enumMissingReference:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_MISSING");
                    break;
                case InventorDependency.DependencyStatus.enumReplacedReference:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILE_REPLACEDREFERENCE");
                    break;
                case InventorDependency.DependencyStatus.enumOutOfDateReference:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILE_OUTOFDATEREFERENCE");
                    break;
                case InventorDependency.DependencyStatus.enumDifferentDocument:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILE_DIFFERENTDOCUMENT");
                    break;
                case InventorDependency.DependencyStatus.enumIssuesInChildren:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_ISSUEINCHILDREN");
                    break;
                case InventorDependency.DependencyStatus.enumInternalError:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_INTERNALOPENERROR");
                    break;
                case InventorDependency.DependencyStatus.enumUnproductionVersion:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_UNPRODUCTIONVERSION");
                    break;
                case InventorDependency.DependencyStatus.enumFailedToOpen:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_FAILEDTOOPEN");
                    break;
                case InventorDependency.DependencyStatus.enumVersionNotSupported:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_VERSIONNOTSUPPORTED");
                    break;
                case InventorDependency.DependencyStatus.enumUnknownReference:
                    strInfo = GeneralUtils.ResourceUtil.GetString("IDS_FILE_UNKNOWNREFERENCE");
                    break;
            }
                return strInfo;
        }
        
        /// <summary>
        /// Members take implicit values 0 to 10 in declared order.
        /// </summary>
        public enum DependencyStatus
        {
            enumUpToDateReference,
            enumMissingReference,
            enumInternalError,
            enumFailedToOpen,
            enumVersionNotSupported,
            enumUnproductionVersion,
            enumOutOfDateReference,
            enumReplacedReference,
            enumUnknownReference,
            enumDifferentDocument,
            enumIssuesInChildren
        }

        public enum DependencyType
        {
            enumOwner,
            enumWorkspace,
            enumLocal,
            enumWorkgroup,
            enumLibrary,
            enumUnknown,
            enumError 
        }

        public enum LinkageType
        {
            Regular,
            OLELink
        }

        /// <summary>
        /// The saved path is passed back only when it is rooted, otherwise as an empty string. Any
        /// status other than up-to-date sets statusImageIndex to 10, yet enumIssuesInChildren still
        /// returns false, so it gets the status image without counting as an error. For an
        /// up-to-date reference, statusImageIndex keeps the caller's value.
        /// </summary>
        public override bool CheckErrorDependencyStatus(ref int statusImageIndex, ref string lastSaveFullPath)
        {
            bool bisError = false;
            lastSaveFullPath = System.IO.Path.IsPathRooted(this.LastSavedFullPath) ? this.LastSavedFullPath : string.Empty;

            if (!SuccessfulDependencyStatus())
            {
                statusImageIndex = 10;
                if (DependencyStatus.enumIssuesInChildren != this.Status)
                {
                    bisError = true;
                }
            }
            return bisError;
        }

        /// <summary>
        /// Only enumUpToDateReference counts as successful; every other status,
        /// enumIssuesInChildren included, does not.
        /// </summary>
        public override bool SuccessfulDependencyStatus()
        {
            bool successful = false;

            if (this.Status == InventorDependency.DependencyStatus.enumUpToDateReference)
            {
                successful = true;
            }
            return successful;
        }
    }

    public class InventorDependencyData : CADDependencyData
    {
        /// <summary>
        /// Keyed by file path string with a list of integers per path; it has no initializer, so it
        /// stays null until assigned.
        /// </summary>
        public Dictionary<String, List<int>> IndirectChildFilePathToIndices { get; set; }
    }

}
