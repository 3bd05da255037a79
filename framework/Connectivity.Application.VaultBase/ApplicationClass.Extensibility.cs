using System.Drawing;

namespace Connectivity.Application.VaultBase
{
    public partial class ApplicationClass
    {
        /// <summary> The product's name without its version. </summary>
        public string Name
        {
            get { return ProductNameNoVersion ?? GetType().Assembly.GetName().Name; }
        }

        /// <summary> The product's version, "major.minor.build.revision" of the edition's assembly. </summary>
        public string ProductVersion
        {
            get { return GetType().Assembly.GetName().Version.ToString(); }
        }

        public Icon ExplorerIcon
        {
            get { return Icon; }
        }
    }

    /// <summary> The running vault explorer application. </summary>
    public static class VaultExplorerAppBase
    {
        public static ApplicationClass Instance
        {
            get { return Connectivity.Explorer.Framework.ExplorerApp.Application as ApplicationClass; }
        }
    }
}
