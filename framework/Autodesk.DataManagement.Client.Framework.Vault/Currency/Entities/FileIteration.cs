/*
 * This is the core of the file-version wrapper. It keeps the connection and the server's file
 * record, and reads the ids and the name from that record on every call.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary>One version (iteration) of a file in the vault.</summary>
    public partial class FileIteration
    {
        public FileIteration(Connection connection, Autodesk.Connectivity.WebServices.File file)
        {
            Connection = connection;
            File = file;
        }

        public Connection Connection { get; private set; }

        /// <summary>The server's record of the version.</summary>
        public Autodesk.Connectivity.WebServices.File File { get; private set; }

        /// <summary>
        /// Id of this single version; CompareTo orders versions by this value.
        /// </summary>
        public long EntityIterationId
        {
            get { return File.Id; }
        }

        /// <summary>
        /// Identifies the file as a whole across its versions, unlike the single-version id above.
        /// </summary>
        public long EntityMasterId
        {
            get { return File.MasterId; }
        }

        public string EntityName
        {
            get { return File.Name; }
        }
    }
}
