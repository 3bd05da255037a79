using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Currency
{
    /// <summary> A restriction the server reported: its code and the parameters its message is built from. </summary>
    public class ExceptionRestriction
    {
        public ExceptionRestriction(long restrictionCode, List<string> parameters)
        {
            RestrictionCode = restrictionCode;
            Params = parameters ?? new List<string>();
        }

        public long RestrictionCode { get; private set; }
        public List<string> Params { get; private set; }
    }
}
