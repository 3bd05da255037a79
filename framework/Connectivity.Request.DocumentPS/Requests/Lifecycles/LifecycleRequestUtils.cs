using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;

namespace Connectivity.Request.DocumentPS.Requests.Lifecycles
{
    /// <summary> The helpers the lifecycle and revision requests share. </summary>
    internal static class LifecycleRequestUtils
    {
        /// <summary> The files the server handed back, as the document services' files read under the connection. </summary>
        public static List<Connectivity.Services.Document.File> ToFiles(Connection connection, IEnumerable<Autodesk.Connectivity.WebServices.File> files)
        {
            ProxyContext.Use(connection);
            return (files ?? Enumerable.Empty<Autodesk.Connectivity.WebServices.File>())
                .Select(f => new Connectivity.Services.Document.File(f)).ToList();
        }

        /// <summary> Throws when the parallel lists differ in length. </summary>
        public static void CheckSameCount(int expected, int actual, string what)
        {
            if (expected != actual)
                throw new System.ArgumentException("One " + what + " is needed for each entity.");
        }
    }
}
