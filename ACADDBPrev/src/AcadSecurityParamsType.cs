/*
 * Lists security parameter options, and since each value is a distinct power of two they can be
 * combined bitwise.
 */
namespace ACADDBPrev {
  using System.Runtime.InteropServices;
  
  
  [Guid("1407142D-B935-44FC-AA47-CDB5E7138CD4")]
  public enum AcadSecurityParamsType {
    ACADSECURITYPARAMS_ENCRYPT_DATA = 1,
    ACADSECURITYPARAMS_ENCRYPT_PROPS = 2,
    ACADSECURITYPARAMS_SIGN_DATA = 16,
    ACADSECURITYPARAMS_ADD_TIMESTAMP = 32,
  }
}
