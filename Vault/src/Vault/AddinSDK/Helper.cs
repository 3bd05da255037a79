/*
 * Declares an empty Helper class with no members or behavior.
 */
namespace Vault.AddinSDK
{
    public class Helper
    {
    }
}
