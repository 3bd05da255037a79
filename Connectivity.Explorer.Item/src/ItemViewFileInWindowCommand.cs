using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Directly views a file contained within a view directory. 
    /// </summary>

    public class ItemViewFileInWindowCommand : ViewInWindowCommand
    {
        /// <summary>
        /// The base flags are passed as (false, true); their meaning is defined by
        /// ViewInWindowCommand.
        /// </summary>
        public ItemViewFileInWindowCommand()
            : base(false, true)
        { }
    }
}
