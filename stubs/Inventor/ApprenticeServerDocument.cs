// Stand-in for the host's COM API interop: the reference-info calls that the host's documents
// also answer.
namespace Inventor
{
    public partial interface ApprenticeServerDocument
    {
        /// <summary>
        /// Indices is an int[] of the references' indices, OldPaths the stored paths and
        /// CurrentPaths the files they resolve to, entry by entry.
        /// </summary>
        void _GetReferenceInfo(out string DatabaseRevisionId, out string LastSavedLocation, out object Indices, out object OldPaths, out object CurrentPaths, bool SkipUnreferenced = true);

        /// <summary>The same for foreign references (files the host does not own).</summary>
        void _GetForeignFileReferenceInfo(out object Indices, out object CurrentPaths);
    }
}
