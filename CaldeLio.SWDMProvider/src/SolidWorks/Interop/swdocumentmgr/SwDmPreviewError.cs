/*
 * Lists the statuses returned with a sheet's preview image. The values skip 3, so they must be
 * kept exactly as the native enum defines them.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("DFE025C8-3F62-4EBF-9DD9-7CE27AF2D2A9")]
  [TypeIdentifier("4F55C30F-4CFD-49E9-A1A2-00C161EF4395", "SolidWorks.Interop.swdocumentmgr.SwDmPreviewError")]
  public enum SwDmPreviewError
  {
    swDmPreviewErrorNone = 0,
    swDmPreviewErrorFileOpen = 1,
    swDmPreviewErrorNoPreview = 2,
    swDmPreviewErrorMakeBmpFail = 4,
  }
}
