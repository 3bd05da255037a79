/*
 * Gives the version's connection under the name VaultConnection, returning the same object as
 * Connection.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public partial class FileIteration : IEntity
    {
        public Connection VaultConnection
        {
            get { return Connection; }
        }
    }
}
