/*
 * Records the outcome of resolving one child reference of a source file as a status value plus the
 * path it was last saved to. It turns that status into a display string and an error decision for
 * the base dependency type. The constructor fixes Status. The status string, success check and
 * error check all branch on it, and the error check calls the success check.
 */
using System;
using System.Text;
using Connectivity.Application.VaultBase;

namespace BulkUpload.Model
{
  class AcadDependency : ChildDependency
  {
    public enum DependencyStatus
    {
      EnumFileReferencedOK,
      EnumFileNotFound,
      EnumFileCanNotRead,
      EnumFileShareViolation,
      EnumFileInvalidFormat,
      EnumFileIssuesInChildren,
      EnumFileInternalError,
      EnumFileUnload
    }

    /// <summary>
    /// Set only by the three-argument constructor; the parameterless constructor leaves it at
    /// EnumFileReferencedOK, the enum's zero value.
    /// </summary>
    public DependencyStatus Status { get; private set; }

    public AcadDependency()
      : base()
    {

    }

    public AcadDependency(SourceFile file, string strLastSavedFullpath, DependencyStatus status)
      : base(file)
    {
      this.LastSavedFullPath = strLastSavedFullpath;
      Status = status;
    }

    /// <summary>
    /// Maps each status to a resource string; EnumFileUnload shares the internal-open-error text,
    /// and a value outside the enum returns an empty string.
    /// </summary>
    public override string GetChildDependencyStatusString()
    {
      string strChildDependencyStatus = string.Empty;
      switch (Status)
      {
        case DependencyStatus.EnumFileReferencedOK:
          strChildDependencyStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILE_UPTODATEREFERENCE");
          break;
        case DependencyStatus.EnumFileNotFound:
          strChildDependencyStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_MISSING");
          break;
        case DependencyStatus.EnumFileCanNotRead:
          strChildDependencyStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILE_CANNOT_READ");
          break;
        case DependencyStatus.EnumFileShareViolation:
          strChildDependencyStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILE_SHARE_VIOLATION");
          break;
        case DependencyStatus.EnumFileInvalidFormat:
          strChildDependencyStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILE_INVALID_FORMAT");
          break;
        case DependencyStatus.EnumFileIssuesInChildren:
          strChildDependencyStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_ISSUEINCHILDREN");
          break;
        case DependencyStatus.EnumFileInternalError:
          strChildDependencyStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_INTERNALOPENERROR");
          break;
        case DependencyStatus.EnumFileUnload:
          strChildDependencyStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_INTERNALOPENERROR");
          break;
      }

      return strChildDependencyStatus;
    }

    /// <summary>
    /// Always copies out the saved path and sets the error image for any status other than
    /// EnumFileReferencedOK. It returns true only when that status is not EnumFileIssuesInChildren,
    /// so a reference whose children have problems is marked without counting as its own error. On
    /// success statusImageIndex is left unchanged.
    /// </summary>
    public override bool CheckErrorDependencyStatus(ref int statusImageIndex, ref string lastSaveFullPath)
    {
      bool bStatusHasError = false;
      lastSaveFullPath = this.LastSavedFullPath;
      if (!SuccessfulDependencyStatus())
      {
        statusImageIndex = ImageMgr.ErrorImageIndex;
        if (DependencyStatus.EnumFileIssuesInChildren != Status)
        {
          bStatusHasError = true;
        }
      }
      return bStatusHasError;
    }

    public override bool SuccessfulDependencyStatus()
    {
      bool bSuccessfulDependencyStatus = false;
      if (DependencyStatus.EnumFileReferencedOK == Status)
      {
        bSuccessfulDependencyStatus = true;
      }

      return bSuccessfulDependencyStatus;
    }
  }
}
