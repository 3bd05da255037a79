/*
 * Lists the column kinds a Document Manager table can report, matched to the native enum through
 * its type identifier. NotFound is -1, so it stays apart from every valid kind.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("4619E499-51B0-4C20-8492-DCD3A9F18EA1")]
  [TypeIdentifier("4F55C30F-4CFD-49E9-A1A2-00C161EF4395", "SolidWorks.Interop.swdocumentmgr.SwDmColumnType")]
  public enum SwDmColumnType
  {
    swDmColumnTypeNotFound = -1,
    swDmColumnTypeZone = 0,
    swDmColumnTypeRevision = 1,
    swDmColumnTypeDescription = 2,
    swDmColumnTypeDate = 3,
    swDmColumnTypeApproved = 4,
    swDmColumnTypeUser = 5,
    swDmColumnTypeConfigQty = 6,
    swDmColumnTypeItemNumber = 7,
    swDmColumnTypePartNumber = 8,
  }
}
