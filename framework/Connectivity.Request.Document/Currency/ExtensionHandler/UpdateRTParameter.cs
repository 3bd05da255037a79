using System.Collections.Generic;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// The rows a revision block gets: the drawing's columns the vault's properties map to, the
    /// columns that identify a row, and the rows, the first <see cref="VisibleRowStartIndex"/> of
    /// them being headings.
    /// </summary>
    public class UpdateRTParameter
    {
        public List<string> MappedColumnHeaders { get; set; } = new List<string>();

        public List<string> Identifiers { get; set; } = new List<string>();

        public List<List<string>> Data { get; set; } = new List<List<string>>();

        public int VisibleRowStartIndex { get; set; }
    }
}
