/*
 * Declares an empty internal class with no members in the provider namespace.
 */
namespace CaldeLio.SWDMProvider
{
    class NamespaceDoc
    {
    }
}
