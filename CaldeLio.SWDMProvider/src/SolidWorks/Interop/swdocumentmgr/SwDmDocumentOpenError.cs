/*
 * Lists the outcomes of opening a Document Manager document, with None as zero and each nonzero
 * value naming one failure cause.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("B3373D34-0D7B-4E3B-8458-A84D54ECF47C")]
  [TypeIdentifier("4F55C30F-4CFD-49E9-A1A2-00C161EF4395", "SolidWorks.Interop.swdocumentmgr.SwDmDocumentOpenError")]
  public enum SwDmDocumentOpenError
  {
    swDmDocumentOpenErrorNone = 0,
    swDmDocumentOpenErrorFail = 1,
    swDmDocumentOpenErrorNonSW = 2,
    swDmDocumentOpenErrorFileNotFound = 3,
    swDmDocumentOpenErrorFileReadOnly = 4,
    swDmDocumentOpenErrorNoLicense = 5,
    swDmDocumentOpenErrorFutureVersion = 6,
  }
}
