// Stand-in for the document server client's service error (VaultServiceErrorException): a service
// fault carrying the server's error code.
using System.Web.Services.Protocols;
using System.Xml;

namespace Autodesk.Connectivity.WebServices
{
    public partial class VaultServiceErrorException : SoapException
    {
        public VaultServiceErrorException(int errorCode, string message)
            : base(errorCode + ": " + message, ServerFaultCode, "", Detail(errorCode.ToString()))
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }

        private static XmlNode Detail(string errorCode)
        {
            XmlDocument document = new XmlDocument();
            XmlElement detail = document.CreateElement(DetailElementName.Name);
            XmlElement code = document.CreateElement("errorcode");
            code.InnerText = errorCode;
            detail.AppendChild(code);
            return detail;
        }
    }
}
