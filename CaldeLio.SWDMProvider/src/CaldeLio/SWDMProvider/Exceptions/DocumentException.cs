/*
 * Internal exception type carrying only a message, with no extra data.
 */
using System;

namespace CaldeLio.SWDMProvider.Exceptions
{
    class DocumentException : Exception
    {
        public DocumentException(string message)
            :base(message)
        {
            
        }
    }
}
