using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Common.SharedLibCSharp
{
    /// <summary> The details of one vault file, shown in the add-in's details panel. </summary>
    public class VaultFileDetailsForm : Form
    {
        public VaultFileDetailsForm(File file)
        {
            File = file;
            TopLevel = false;
        }

        public File File { get; private set; }
    }
}
