/*
 * Reads the server's revision definition info in one call and copies it into a RevisionInfo: the
 * null scheme followed by one RevisionScheme per server definition, and one SchemeFormat per
 * revision sequence. Result is set only when Execute runs to its end.
 */
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Revisions
{
    /// <summary> Reads every revision scheme and scheme format from the server. </summary>
    public class GetAllRevisionInfo : RequestBase
    {
        private readonly Connection m_connection;

        public GetAllRevisionInfo(Connection connection)
        {
            m_connection = connection;
        }

        public RevisionInfo Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            RevDefInfo info = m_connection.WebServiceManager.RevisionService.GetAllRevisionDefinitionInfo();
            RevisionInfo result = new RevisionInfo();
            // The schemes a file may have: none (the null scheme) first, then the server's.
            result.RevisionSchemes.Add(RevisionScheme.NullRevisionScheme);
            // An array the server leaves null is read as empty, so the result then holds just the
            // null scheme.
            foreach (RevDef def in info.RevDefArray ?? new RevDef[0])
            {
                // The primary, secondary and tertiary sequence ids are passed on as the server
                // gives them, and the last constructor argument is left null.
                result.RevisionSchemes.Add(new RevisionScheme(def.Name, def.Descr, def.Delim, def.PrimarySeqId, def.SecondarySeqId, def.TertiarySeqId, null)
                {
                    ID = def.Id,
                    IsDefault = def.IsDflt
                });
            }
            foreach (RevSeq seq in info.RevSeqArray ?? new RevSeq[0])
            {
                // A sequence with no value array becomes a format with an empty value list;
                // StartIndex is passed through unchanged.
                result.SchemeFormats.Add(new SchemeFormat(seq.Name, (seq.RevValArray ?? new string[0]).ToList(), seq.StartIndex)
                {
                    ID = seq.Id,
                    IsSystem = seq.IsSys
                });
            }
            Result = result;
        }
    }
}
