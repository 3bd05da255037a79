/*
 * Lists the value types of custom properties. The numbers are not contiguous and must match the
 * native enum exactly, so none may be renumbered.
 */
namespace SolidWorks.Interop.swdocumentmgr
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("453E6E97-6541-404F-95A1-9DD3E30B3296")]
  [TypeIdentifier("4F55C30F-4CFD-49E9-A1A2-00C161EF4395", "SolidWorks.Interop.swdocumentmgr.SwDmCustomInfoType")]
  public enum SwDmCustomInfoType
  {
    swDmCustomInfoUnknown = 0,
    swDmCustomInfoText = 30,
    swDmCustomInfoDate = 0x40,
    swDmCustomInfoNumber = 3,
    swDmCustomInfoYesOrNo = 11,
  }
}
