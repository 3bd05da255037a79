using System.Web.Services.Protocols;
using System.Xml;

namespace Connectivity.Proxies.Utils
{
    /// <summary>Reads the server's error code from a SOAP fault.</summary>
    public static class SoapExceptionParser
    {
        /// <summary>The code of a fault for a ticket the server does not know.</summary>
        public const string BadTicketErrorCode = "101";

        /// <summary>The fault detail's error code, or an empty string when it has none.</summary>
        public static string GetErrorCode(SoapException e)
        {
            XmlNode code = e.Detail == null ? null : e.Detail.SelectSingleNode("//errorcode");
            return code == null ? string.Empty : code.InnerText.Trim();
        }
    }
}
