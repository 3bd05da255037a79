using System.Runtime.InteropServices;

namespace ACADPrev
{
    /// <summary>
    /// The values of enumerated type AcadSecurityParamsConstants are used when applying usage
    /// restrictions to a document through the SecurityParams interface. The enumerated values
    /// are:
    /// ACADSECURITYPARAMS_ALGID_RC4 - Algorithm through which the data will be encrypted.
    /// </summary>
    [Guid("8F478D66-3BAF-489E-B0FA-91DF07261168")]
    public enum AcadSecurityParamsConstants
    {
        /// <summary>
        /// The numeric value is the identifier the application expects for this algorithm.
        /// Renumbering it would send a different identifier over COM.
        /// </summary>
        ACADSECURITYPARAMS_ALGID_RC4 = 0x6801,
    }
}
