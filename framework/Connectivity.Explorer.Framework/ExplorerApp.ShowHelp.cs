using System.IO;
using Connectivity.Common;

namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        /// <summary> Opens the help page (a ".htm" file name) of the product's help (the product name is not used: one help folder serves it). </summary>
        public void ShowHelp(string helpPage, string productName)
        {
            HelpManager.Instance.RedirectHelp(Path.GetFileNameWithoutExtension(helpPage), null);
        }
    }
}
