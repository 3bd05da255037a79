using Connectivity.Common.Vault;

namespace Connectivity.Application.VaultBase
{
    public partial class ApplicationClass
    {
        /// <summary> The local working folders of the signed-in vault. </summary>
        public CurrentWorkingFolder CurrentWorkingFolder
        {
            get { return CurrentWorkingFolder.Instance; }
        }
    }
}
