using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal
{
    /// <summary>The readable message of a document-server error code.</summary>
    public class VaultServiceErrorExceptionParser
    {
        private static readonly Dictionary<int, string> s_messages = new Dictionary<int, string>
        {
            { 100, "The sign-in was refused." },
            { 101, "The session has ended; sign in again." },
            { 102, "The object was not found in the vault." },
            { 103, "An object of that name already exists in the vault." },
            { 104, "The file is checked out." },
            { 105, "The file is not checked out." },
            { 199, "The operation is not supported by the server." },
            { 303, "Permission denied." },
        };

        public string GetMessage(int errorCode)
        {
            string message;
            return s_messages.TryGetValue(errorCode, out message) ? message : "Server error " + errorCode + ".";
        }

        /// <summary> The message of the server error the exception carries. </summary>
        public string GetMessage(Autodesk.Connectivity.WebServices.VaultServiceErrorException exception)
        {
            return GetMessage(exception.ErrorCode);
        }

        /// <summary> The message of a server error, or the exception's own message for any other exception. </summary>
        public string GetMessage(System.Exception exception)
        {
            Autodesk.Connectivity.WebServices.VaultServiceErrorException serverError = exception as Autodesk.Connectivity.WebServices.VaultServiceErrorException;
            return serverError != null ? GetMessage(serverError) : exception.Message;
        }
    }
}
