using System;

namespace Autodesk.DataManagement.Client.Framework.Library
{
    public static partial class ExceptionParser
    {
        /// <summary>
        /// Whether the exception is one the program reports to the user rather than a fault in the
        /// program: a service fault of the server, a lost connection or a file-system error.
        /// </summary>
        public static bool IsExpected(Exception exception)
        {
            return exception is System.Web.Services.Protocols.SoapException
                || exception is System.Net.WebException
                || exception is System.IO.IOException
                || exception is UnauthorizedAccessException;
        }
    }
}
