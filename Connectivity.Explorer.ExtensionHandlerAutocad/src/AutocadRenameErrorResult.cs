/*
 * A failed rename result with no file names: it passes null names and a false success flag to the
 * base, and Message reports the given text, or a generic unknown-error string when no message was
 * supplied.
 */
using System;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    class AutocadRenameErrorResult : RenameResult
    {
        private String m_message;

        public AutocadRenameErrorResult()
            : base(null, null, false)
        {
            m_message = null;
        }
        public AutocadRenameErrorResult(String message)
            : base(null, null, false)
        {
            m_message = message;
        }

        public override string Message
        {
            get
            {
                if (m_message == null)
                {
                    return Strings.renameUnknownError;
                }
                else
                {
                    return m_message;
                }
            }
        }
    }
}
