/*
 * Reports the outcome of repairing the references inside one file; the file name is passed as the
 * old name with an empty new name, and Message gives either a repaired line or a repair-error line
 * with optional details.
 */
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    class AutocadRepairFileResult : RenameResult
    {
        private string m_errorDetails;
        public AutocadRepairFileResult(string fileName, bool success)
            : base(fileName, string.Empty, success)
        {
            m_errorDetails = null;
        }

        public AutocadRepairFileResult(string fileName, bool success, string details)
            : base(fileName, string.Empty, success)
        {
            m_errorDetails = details;
        }

        public override string Message
        {
            get
            {
                if (this.Success)
                {
                    return string.Format(Strings.renameRepaired, RenameResult.StripOffPath(OldFileName)) + "\r\n";
                }
                else
                {
                    string retVal = string.Format(Strings.acadRepairError, RenameResult.StripOffPath(OldFileName));
                    if (m_errorDetails != null)
                    {
                        // Details follow a colon, and only then does the failure text end in a
                        // line break, so a failure without details has none.
                        retVal += " : " + m_errorDetails + "\r\n";
                    }
                    return retVal;
                }
            }
        }
    }
}
