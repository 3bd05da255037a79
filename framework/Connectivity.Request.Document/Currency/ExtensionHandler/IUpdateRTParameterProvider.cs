using System;
using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// Hands a revision-block handler the rows to write: given the drawing's column headers and
    /// its rows (each flagged whether it is left as it is), the vault's rows mapped to those
    /// columns, or null when the drawing is up to date.
    /// </summary>
    public interface IUpdateRTParameterProvider
    {
        /// <summary> The checked-out version whose drawing is updated. </summary>
        FileVersion FileVersion { get; }

        UpdateRTParameter GetData(List<string> columnHeaders, List<Tuple<Dictionary<string, string>, bool>> rows);
    }
}
