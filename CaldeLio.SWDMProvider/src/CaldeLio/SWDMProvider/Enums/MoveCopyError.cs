/*
 * Result codes for a move or copy; zero means no error.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum MoveCopyError
    {
        None = 0,
        SourceDoesNotExist,
        Fail
    }
}
