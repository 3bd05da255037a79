// Stand-in for the document server's lifecycle-definition change of files
// (Autodesk.Connectivity.WebServices.DocumentServiceExtensions): puts each file, as a new version
// with the comment, into the given definition and state. A checked-out file (reported as a restriction with the
// checked-out fault code, naming the file), an unknown definition or a state of another definition
// is refused. A change of state queues the custom job types of the transition taken, one job per type
// on the file's version, with the version and folder ids the job classes read, and the property-sync
// job when the transition's sync option is "always".
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentServiceExtensions
    {
        public File[] UpdateFileLifeCycleDefinitions(long[] fileMasterIds, long[] toLfCycDefIds, long[] toLfCycStateIds, string comment)
        {
            if (fileMasterIds.Length != toLfCycDefIds.Length || fileMasterIds.Length != toLfCycStateIds.Length)
                throw Fault(ErrorNotSupported, "One definition and one state are needed for each file.");
            return Write((d, u) =>
            {
                File[] updated = new File[fileMasterIds.Length];
                for (int i = 0; i < fileMasterIds.Length; i++)
                {
                    File latest = d.Files.Where(f => f.MasterId == fileMasterIds[i]).OrderByDescending(f => f.VerNum).FirstOrDefault();
                    if (latest == null)
                        throw Fault(ErrorNotFound, "No such file.");
                    if (latest.CheckedOut)
                        throw Restricted(ErrorCheckedOut, "'" + latest.Name + "' is checked out.", long.Parse(ErrorCheckedOut), latest.Name);
                    LfCycDef def = d.LfCycDefs.FirstOrDefault(l => l.Id == toLfCycDefIds[i]);
                    LfCycState state = def == null ? null : (def.StateArray ?? new LfCycState[0]).FirstOrDefault(s => s.Id == toLfCycStateIds[i]);
                    if (state == null)
                        throw Fault(ErrorNotFound, "No such lifecycle definition or state.");
                    latest = DocumentService.NewVersion(d, u, latest, comment);
                    long fromStateId = latest.FileLfCyc == null ? 0 : latest.FileLfCyc.LfCycStateId;
                    LfCycTrans transition = d.LfCycTranss.FirstOrDefault(t => t.FromId == fromStateId && t.ToId == state.Id);
                    foreach (string jobType in transition == null ? new string[0] : d.LfCycTransJobTypes.Where(t => t.TransId == transition.Id).SelectMany(t => t.JobTypes)
                        .Concat(transition.SyncPropOption == 2 ? new[] { "Autodesk.Vault.SyncProperties" } : new string[0]).Distinct())
                        JobService.Queue(d, u, jobType, jobType + ": " + latest.Name, new[]
                        {
                            new JobParam { Name = "EntityClassId", Val = "FILE" }, new JobParam { Name = "EntityId", Val = latest.Id.ToString() },
                            new JobParam { Name = "LifeCycleTransitionId", Val = transition.Id.ToString() },
                            // The job classes read the version and folder; the duplicate-search extractor reads its ids as a list (the sync job refuses both keys).
                            new JobParam { Name = jobType.StartsWith("Autodesk.Vault.DuplicateSearchExtractor") ? "FileVersionIds" : "FileVersionId", Val = latest.Id.ToString() },
                            new JobParam { Name = "FolderId", Val = latest.FolderId.ToString() }
                        }, 10);
                    latest.FileLfCyc = new FileLfCyc { LfCycDefId = def.Id, LfCycStateId = state.Id, LfCycStateName = state.Name, Consume = state.IsReleasedState };
                    updated[i] = latest;
                }
                return updated;
            });
        }
    }
}
