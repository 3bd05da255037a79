// Stand-in for the document server's revision-scheme administration (Autodesk.Connectivity.WebServices.RevisionService):
// adds, updates and deletes revision schemes (RevDef) and their value sequences (RevSeq) in the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class RevisionService
    {
        public RevSeq AddRevisionSequence(string name, string[] values, int startIndex)
        {
            return Write((d, u) =>
            {
                if (d.RevSeqs.Any(s => s.Name == name))
                    throw Fault(ErrorAlreadyExists, "A scheme format named '" + name + "' exists.");
                RevSeq seq = new RevSeq { Id = d.NewId(), Name = name, RevValArray = values, StartIndex = startIndex };
                d.RevSeqs.Add(seq);
                return seq;
            });
        }

        public RevSeq UpdateRevisionSequence(long id, string name, string[] values, int startIndex)
        {
            return Write((d, u) =>
            {
                RevSeq seq = d.RevSeqs.FirstOrDefault(s => s.Id == id);
                if (seq == null)
                    throw Fault(ErrorNotFound, "No such scheme format.");
                seq.Name = name;
                seq.RevValArray = values;
                seq.StartIndex = startIndex;
                return seq;
            });
        }

        /// <summary> Deletes the sequences; one that a scheme uses is refused. </summary>
        public void DeleteRevisionSequences(long[] ids)
        {
            Write((d, u) =>
            {
                if (d.RevDefs.Any(r => ids.Contains(r.PrimarySeqId) || ids.Contains(r.SecondarySeqId) || ids.Contains(r.TertiarySeqId)))
                    throw Fault(ErrorNotSupported, "A revision scheme uses the scheme format.");
                d.RevSeqs.RemoveAll(s => ids.Contains(s.Id));
                return true;
            });
        }

        public RevDef AddRevisionDefinition(string name, string descr, string delim, long primarySeqId, long secondarySeqId, long tertiarySeqId)
        {
            return Write((d, u) =>
            {
                if (d.RevDefs.Any(r => r.Name == name))
                    throw Fault(ErrorAlreadyExists, "A revision scheme named '" + name + "' exists.");
                RevDef def = new RevDef { Id = d.NewId(), Name = name, Descr = descr, Delim = delim, PrimarySeqId = primarySeqId, SecondarySeqId = secondarySeqId, TertiarySeqId = tertiarySeqId };
                d.RevDefs.Add(def);
                return def;
            });
        }

        public RevDef UpdateRevisionDefinition(long id, string name, string descr, string delim, long primarySeqId, long secondarySeqId, long tertiarySeqId)
        {
            return Write((d, u) =>
            {
                RevDef def = d.RevDefs.FirstOrDefault(r => r.Id == id);
                if (def == null)
                    throw Fault(ErrorNotFound, "No such revision scheme.");
                def.Name = name;
                def.Descr = descr;
                def.Delim = delim;
                def.PrimarySeqId = primarySeqId;
                def.SecondarySeqId = secondarySeqId;
                def.TertiarySeqId = tertiarySeqId;
                return def;
            });
        }

        public void DeleteRevisionDefinition(long id)
        {
            Write((d, u) =>
            {
                d.RevDefs.RemoveAll(r => r.Id == id);
                return true;
            });
        }
    }
}
