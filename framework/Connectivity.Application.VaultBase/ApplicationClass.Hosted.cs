namespace Connectivity.Application.VaultBase
{
    public partial class ApplicationClass
    {
        public ApplicationClass()
        {
        }

        /// <summary> The application of a program hosted in another (an add-in), under the host's application name. </summary>
        public ApplicationClass(string applicationName)
        {
            if (!string.IsNullOrEmpty(applicationName))
                Connectivity.Common.CommonApp.ProductNameInternal = applicationName;
        }
    }
}
