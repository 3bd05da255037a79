// Stand-in for the document server's lifecycle rollback (Autodesk.Connectivity.WebServices.DocumentServiceExtensions):
// the target of a file version is the last earlier version of the file in another lifecycle state;
// rolling back puts the file's latest version into that version's lifecycle state again. A file
// without an earlier state, checked out or changed since the preview is refused.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary> A reason that a file version cannot be deleted or rolled back: its code and parameters. </summary>
    public partial class FileDelRestricEx
    {
        public long Code { get; set; }
        public string Param { get; set; }
        public string Param2 { get; set; }
    }

    /// <summary> The version a file rolls back to, and what stops the rollback. </summary>
    public partial class FileRollbackStatus
    {
        public File File { get; set; }
        public FileDelRestricEx[] RestricArray { get; set; }
    }

    public partial class DocumentServiceExtensions
    {
        /// <summary> Restriction code: the file is checked out. </summary>
        public const long RestricCheckedOut = 20;

        /// <summary> Restriction code: the file has no earlier lifecycle state to go back to. </summary>
        public const long RestricNoEarlierState = 21;

        public FileRollbackStatus[] GetLifecycleRollbackTargetFiles(long[] fileIds)
        {
            return Read((d, u) => fileIds.Select(id =>
            {
                File current = d.Files.FirstOrDefault(f => f.Id == id);
                if (current == null)
                    throw Fault(ErrorNotFound, "No such file.");
                File latest = d.Files.Where(f => f.MasterId == current.MasterId).OrderByDescending(f => f.VerNum).First();
                File target = d.Files.Where(f => f.MasterId == current.MasterId && f.VerNum < latest.VerNum && StateOf(f) != StateOf(latest))
                    .OrderByDescending(f => f.VerNum).FirstOrDefault();
                FileRollbackStatus status = new FileRollbackStatus { File = target ?? latest, RestricArray = new FileDelRestricEx[0] };
                if (latest.CheckedOut)
                    status.RestricArray = new[] { new FileDelRestricEx { Code = RestricCheckedOut, Param = latest.Name } };
                else if (target == null)
                    status.RestricArray = new[] { new FileDelRestricEx { Code = RestricNoEarlierState, Param = latest.Name } };
                return status;
            }).ToArray());
        }

        /// <summary> Rolls each file back to the target version; maxCheckedInVersionNumbers are the files' latest versions at the preview. </summary>
        public File[] RollbackToTargetFiles(long[] targetFileIds, int[] maxCheckedInVersionNumbers)
        {
            if (targetFileIds.Length != maxCheckedInVersionNumbers.Length)
                throw Fault(ErrorNotSupported, "One version number is needed for each file.");
            return Write((d, u) =>
            {
                File[] rolledBack = new File[targetFileIds.Length];
                for (int i = 0; i < targetFileIds.Length; i++)
                {
                    File target = d.Files.FirstOrDefault(f => f.Id == targetFileIds[i]);
                    if (target == null)
                        throw Fault(ErrorNotFound, "No such file.");
                    File latest = d.Files.Where(f => f.MasterId == target.MasterId).OrderByDescending(f => f.VerNum).First();
                    if (latest.CheckedOut)
                        throw Fault(ErrorCheckedOut, "'" + latest.Name + "' is checked out.");
                    if (latest.MaxCkInVerNum != maxCheckedInVersionNumbers[i])
                        throw Fault(ErrorNotSupported, "'" + latest.Name + "' has changed since the rollback was previewed.");
                    FileLfCyc state = target.FileLfCyc;
                    latest.FileLfCyc = state == null ? null : new FileLfCyc { LfCycDefId = state.LfCycDefId, LfCycStateId = state.LfCycStateId, LfCycStateName = state.LfCycStateName, Consume = state.Consume };
                    rolledBack[i] = latest;
                }
                return rolledBack;
            });
        }

        private static long StateOf(File file)
        {
            return file.FileLfCyc == null ? 0 : file.FileLfCyc.LfCycStateId;
        }
    }
}
