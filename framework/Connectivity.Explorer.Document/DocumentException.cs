using System;
using System.Collections;

namespace Connectivity.Explorer.Document
{
    /// <summary> An operation refused for restrictions: the list of what stopped it. </summary>
    public class DocumentException : Exception
    {
        public DocumentException(string message, ArrayList restrictionList)
            : base(message)
        {
            RestrictionList = restrictionList ?? new ArrayList();
        }

        public ArrayList RestrictionList { get; private set; }
    }
}
