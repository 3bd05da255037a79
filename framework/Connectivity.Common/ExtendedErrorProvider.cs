using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary> The dialogs' error provider: shows an error icon beside a control whose input is wrong. </summary>
    public class ExtendedErrorProvider : ErrorProvider
    {
    }
}
