using System.Collections.Generic;
using Connectivity.Services.Foundation;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// The numbering scheme provider class for the File number category
    /// </summary>
    public class FileNumberingSchemeProvider : INumberingSchemeProvider
    {
        #region INumberingSchemeProvider Members

        /// <summary>
        /// Create a FileNumberingSchemeDescription object to describe a file numbering
        /// scheme being created
        /// </summary>
        /// <returns>The FileNumberingSchemeDescription</returns>
        public INumberingScheme CreateNumberingScheme()
        {
            // Each call returns a new, unsaved description object; nothing is sent to the server
            // here.
            return new FileNumberingSchemeDescription();
        }

        /// <summary>
        /// Get the List of FileNumberingSchemeDescription objects
        /// </summary>
        /// <param name="category">The SchemeCategory enumerated value of File</param>
        /// <returns>The list of FileNumberingSchemeDescription objects it's called with
        /// a SchemeCategory value of File, otherwise an empty list</returns>
        public List<INumberingScheme> GetNumberingSchemes(SchemeCategory category)
        {
            // Copies into a list of the interface type because
            // List<FileNumberingSchemeDescription> cannot be returned as List<INumberingScheme>.
            List<INumberingScheme> descriptions = new List<INumberingScheme>();

            // The category is forwarded unchanged; any filtering by category happens in
            // DocServices.
            List<FileNumberingSchemeDescription> fileDescriptions = DocServices.Instance.GetNumberingSchemes(category);
            foreach (FileNumberingSchemeDescription description in fileDescriptions)
            {
                descriptions.Add(description);
            }
            return descriptions;
        }

        /// <summary>
        /// The File category display value
        /// </summary>
        /// <returns>The File category display value</returns>
        public override string ToString()
        {
            // This string is what lists of providers show, so changing it changes the displayed
            // category name.
            return Connectivity.Proxies.Document.Strings.IDS_NUMBERING_SCHEME_FILE;
        }

        #endregion
    }
}
