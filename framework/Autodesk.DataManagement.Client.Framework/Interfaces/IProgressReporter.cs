using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Interfaces
{
    /// <summary> Receives the progress of a long operation: a header line, detail values and an optional percentage (-1 when unknown). </summary>
    public interface IProgressReporter
    {
        void ReportProgress(string header, IEnumerable<ProgressValue> progressValues, int percComplete = -1);

        void ReportProgress(string caption, string header, IEnumerable<ProgressValue> progressValues, int percComplete = -1);
    }

    /// <summary> One detail value of a progress report (no caller reads or sets one yet). </summary>
    public class ProgressValue
    {
    }
}
