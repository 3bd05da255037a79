// Added for the explorer client: the server products a client asks for at sign-in.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    /// <summary> One server product and how the client treats it at sign-in. </summary>
    public partial class VaultProduct
    {
        public enum Requirements
        {
            NotRequired,
            Optional,
            Required,
            Accepted,
            NotAccepted,
            Manual,
        }

        public Requirements Requirement { get; set; }
    }

    /// <summary> The requirement for each server product. </summary>
    public partial class VaultProductRequirements
    {
        public VaultProduct Vault { get; } = new VaultProduct();
        public VaultProduct Workgroup { get; } = new VaultProduct();
        public VaultProduct Collaboration { get; } = new VaultProduct();
        public VaultProduct Professional { get; } = new VaultProduct();
    }
}
