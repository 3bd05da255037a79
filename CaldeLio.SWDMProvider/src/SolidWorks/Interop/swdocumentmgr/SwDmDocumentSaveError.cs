/*
 * Lists the outcomes of saving a document. Zero means no error, and the values must stay equal to
 * the native enum's.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("EB215E1E-D9FD-47E6-A9E3-4E4C52D3A34D")]
  [TypeIdentifier("4F55C30F-4CFD-49E9-A1A2-00C161EF4395", "SolidWorks.Interop.swdocumentmgr.SwDmDocumentSaveError")]
  public enum SwDmDocumentSaveError
  {
    swDmDocumentSaveErrorNone = 0,
    swDmDocumentSaveErrorReadOnly = 1,
    swDmDocumentSaveErrorFail = 2,
  }
}
