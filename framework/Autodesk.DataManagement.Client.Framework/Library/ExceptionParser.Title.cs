using System;

namespace Autodesk.DataManagement.Client.Framework.Library
{
    public static partial class ExceptionParser
    {
        /// <summary>The caption of an error's message box: "Server error N" for a service fault with a code, else "Error".</summary>
        public static string GetTitle(Exception exception)
        {
            string code = exception == null ? string.Empty : GetErrorCode(exception);
            return string.IsNullOrEmpty(code) ? "Error" : "Server error " + code;
        }
    }
}
