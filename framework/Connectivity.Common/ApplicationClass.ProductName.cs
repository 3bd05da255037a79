namespace Connectivity.Common
{
    public abstract partial class ApplicationClass
    {
        /// <summary> The running product's name, as shown in messages. </summary>
        public string ProductName
        {
            get { return CommonApp.ProductNameInternal ?? System.Windows.Forms.Application.ProductName; }
        }
    }
}
