/*
 * Outcome codes for replacing a reference; zero means the call succeeded.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum ReplaceReferenceError
    {
        None = 0,
        OriginalReferenceNotFound,
        ParameterIsEmpty,
        DocumentIsNull,
        UnknownError
    }
}
