/*
 * Collects trace lines in memory and also writes each one to the .NET trace listeners under the
 * dsDiag category.
 */
using System.Collections.Generic;

namespace Common.Powershell
{
    /// <summary>The scripts' diagnostics: a trace of what ran.</summary>
    public class VaultDiag
    {
        private readonly List<string> m_lines = new List<string>();

        public IList<string> Lines
        {
            get { return m_lines; }
        }

        public void Trace(object value)
        {
            // A null value is recorded as an empty line, not skipped.
            string line = value == null ? string.Empty : value.ToString();
            m_lines.Add(line);
            System.Diagnostics.Trace.WriteLine(line, "dsDiag");
        }
    }
}
