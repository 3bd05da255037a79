using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> The revision schemes of the server with the scheme formats they are built from. </summary>
    public class RevisionInfo
    {
        public RevisionInfo()
        {
            RevisionSchemes = new List<RevisionScheme>();
            SchemeFormats = new List<SchemeFormat>();
        }

        public List<RevisionScheme> RevisionSchemes { get; private set; }
        public List<SchemeFormat> SchemeFormats { get; private set; }
    }
}
