using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The explorer client's wizard under its older name (the workspace sync results use it). </summary>
    public class WizardDialog : ThemedWizardDialog
    {
        public WizardDialog(IWin32Window owner)
            : base(owner)
        {
        }
    }
}
