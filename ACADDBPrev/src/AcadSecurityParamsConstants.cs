/*
 * Declares a COM enum holding a single named algorithm identifier for security parameters.
 */
namespace ACADDBPrev {
  using System.Runtime.InteropServices;
  
  
  [Guid("8F478D66-3BAF-489E-B0FA-91DF07261168")]
  public enum AcadSecurityParamsConstants {
    ACADSECURITYPARAMS_ALGID_RC4 = 26625,
  }
}
