/*
 * Lists the table kinds Document Manager can report, with zero for an unsupported table and
 * separate values for revision, BOM and hidden BOM tables.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("B29C1447-21A1-4A72-B070-16D4F9D273AB")]
  [TypeIdentifier("4F55C30F-4CFD-49E9-A1A2-00C161EF4395", "SolidWorks.Interop.swdocumentmgr.SwDmTableType")]
  public enum SwDmTableType
  {
    swDmTableTypeUnsupported = 0,
    swDmTableTypeRevision = 1,
    swDmTableTypeBOM = 2,
    swDmTableTypeBOMHidden = 3,
  }
}
