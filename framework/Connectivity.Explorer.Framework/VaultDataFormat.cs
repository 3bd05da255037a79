using System.Collections;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// What a drag out of an explorer view carries (as data format "VaultDataFormat"): the dragged
    /// explorer objects and the control they were dragged from.
    /// </summary>
    public class VaultDataFormat
    {
        public VaultDataFormat(Control sourceControl, IList selections)
        {
            SourceControl = sourceControl;
            Selections = selections;
        }

        public Control SourceControl { get; private set; }

        public IList Selections { get; private set; }
    }
}
