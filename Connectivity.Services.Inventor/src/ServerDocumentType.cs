/*
 * Two document kinds; by declaration order InventorDocument is 0 and ApprenticeServerDocument is
 * 1.
 */
namespace Connectivity.Services.Inventor
{
    public enum ServerDocumentType
    {
        InventorDocument,
        ApprenticeServerDocument,
    }
}
