/*
 * Lists the statuses of table reads such as cell text and row component lookups, with zero meaning
 * no error.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("B3F42EC3-64A5-423F-AB2A-E8D0EA7A44AF")]
  [TypeIdentifier("4F55C30F-4CFD-49E9-A1A2-00C161EF4395", "SolidWorks.Interop.swdocumentmgr.SwDmTableError")]
  public enum SwDmTableError
  {
    SwDmTableErrorNone = 0,
    SwDmTableErrorFailed = 1,
    SwDmTableErrorNotSupported = 2,
  }
}
