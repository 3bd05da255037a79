using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary> An entity that gives its own icon (entities the server does not hold). </summary>
    public interface IEntityImageProvider
    {
        ImageInfo GetImage(ShellIconSize size);
    }
}
