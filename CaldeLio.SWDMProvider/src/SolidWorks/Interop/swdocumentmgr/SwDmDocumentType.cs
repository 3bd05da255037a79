/*
 * Lists the document kinds Document Manager distinguishes, with zero for an unknown kind and one
 * value each for part, assembly and drawing.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("46AC2AEE-4EE9-4A29-9966-78300320C0F6")]
  [TypeIdentifier("4F55C30F-4CFD-49E9-A1A2-00C161EF4395", "SolidWorks.Interop.swdocumentmgr.SwDmDocumentType")]
  public enum SwDmDocumentType
  {
    swDmDocumentUnknown = 0,
    swDmDocumentPart = 1,
    swDmDocumentAssembly = 2,
    swDmDocumentDrawing = 3,
  }
}
