/*
 * Each member is a distinct power of two, so values can be combined with bitwise OR.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum SearchFilters
    {
        Subfolders = 1,
        ForPart = 2,
        ForDrawing = 4,
        ForAssembly = 8,
        ExternalReference = 16,
        SearchInContextReference = 32,
        SearchRootAssemblyFolder = 64
    }
}
