using System;
using System.Linq;

namespace CaldeLio.SWDMProvider.Enums
{
    /// <summary>
    /// Flags: Standard and Copied can be set together. None (0) is used for components that are not
    /// from the toolbox.
    /// </summary>
    [Flags]
    public enum ToolboxPartType {
        None = 0, //It's not used for components from the toolbox
        Standard = 1,
        Copied = 2
    }
}
