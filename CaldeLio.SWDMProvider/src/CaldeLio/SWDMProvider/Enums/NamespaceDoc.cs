/*
 * Empty internal class with no members or behavior of its own.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    class NamespaceDoc
    {

    }
}
