using System;

namespace Autodesk.DataManagement.Client.Framework.Internal
{
    /// <summary> A failure the client reports to the user with its own message (the cause, if any, inside). </summary>
    public class ClientException : Exception
    {
        public ClientException(string message)
            : base(message)
        {
        }

        public ClientException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
