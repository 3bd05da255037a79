using System;
using System.Web.Services.Protocols;
using System.Xml;

namespace Autodesk.DataManagement.Client.Framework.Library
{
    public static partial class ExceptionParser
    {
        /// <summary>The server's error code of a service fault (its detail's errorcode); empty for any other exception.</summary>
        public static string GetErrorCode(Exception exception)
        {
            SoapException fault = exception as SoapException;
            if (fault == null || fault.Detail == null)
                return string.Empty;
            XmlNode code = fault.Detail.SelectSingleNode("//errorcode");
            return code == null ? string.Empty : code.InnerText;
        }
    }
}
