using System.Runtime.InteropServices;

namespace ACADPrev
{
    /// <summary>
    /// The values of enumerated type AcadSecurityParamsType are used when applying usage
    /// restrictions to a document through the SecurityParams interface. The enumerated values
    /// are:<para/>
    /// ACADSECURITYPARAMS_ENCRYPT_DATA - Encrypt the document data<para/>
    /// ACADSECURITYPARAMS_ENCRYPT_PROPS - Encrypt the document properties<para/>
    /// ACADSECURITYPARAMS_SIGN_DATA - Applies a digital signature to the document<para/>
    /// ACADSECURITYPARAMS_ADD_TIMESTAMP - Add a timestamp to the digital signature
    /// </summary>
    [Guid("1407142D-B935-44FC-AA47-CDB5E7138CD4")]
    public enum AcadSecurityParamsType
    {
        /// <summary>
        /// The values are distinct bits, 0x1, 0x2, 0x10 and 0x20, so they can be combined with OR.
        /// For example, ENCRYPT_DATA | SIGN_DATA gives 0x11.
        /// </summary>
        ACADSECURITYPARAMS_ENCRYPT_DATA = 0x0001,
        ACADSECURITYPARAMS_ENCRYPT_PROPS = 0x0002,
        ACADSECURITYPARAMS_SIGN_DATA = 0x0010,
        /// <summary>
        /// Per the summary, a timestamp is added to the digital signature. Combine this flag with
        /// SIGN_DATA, for example 0x10 | 0x20 = 0x30.
        /// </summary>
        ACADSECURITYPARAMS_ADD_TIMESTAMP = 0x0020,
    }
}
