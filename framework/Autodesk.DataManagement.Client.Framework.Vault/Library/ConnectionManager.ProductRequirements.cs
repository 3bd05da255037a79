// Added for the explorer client: the product requirements the application sets before sign-in.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Library
{
    public static partial class ConnectionManager
    {
        /// <summary> The requirements the application set, or null. </summary>
        public static VaultProductRequirements ProductRequirements { get; private set; }

        public static void SetProductRequirements(VaultProductRequirements requirements)
        {
            ProductRequirements = requirements;
        }
    }
}
