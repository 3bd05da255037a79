namespace Connectivity.Services.Document
{
    public partial class File
    {
        /// <summary> A web-service file where the document service's file is asked for (null stays null). </summary>
        /// <summary> The file version of a framework file iteration, read through this service. </summary>
        public File(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration fileIteration)
            : this(Connectivity.Proxies.Document.DocumentServiceMethods.GetFileById(Connectivity.Proxies.Utils.CommonProxyInfo.Instance.SecurityContext, fileIteration.EntityIterationId))
        {
        }

        public static implicit operator File(Autodesk.Connectivity.WebServices.File apiObject)
        {
            return apiObject == null ? null : new File(apiObject);
        }
    }
}
