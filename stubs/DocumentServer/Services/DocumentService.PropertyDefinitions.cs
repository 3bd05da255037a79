// Stand-in for the document server's assignment of user property definitions to files
// (Autodesk.Connectivity.WebServices.DocumentService): the assignments are kept by file master.
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        public File[] UpdateFilePropertyDefinitions(long[] masterIds, long[] addedPropDefIds, long[] removedPropDefIds, string comment)
        {
            return Write((d, u) =>
            {
                d.FilePropDefAssignments.RemoveAll(a => masterIds.Contains(a.MasterId) && removedPropDefIds.Contains(a.PropDefId));
                foreach (long masterId in masterIds)
                    foreach (long propDefId in addedPropDefIds.Where(id => !d.FilePropDefAssignments.Any(a => a.MasterId == masterId && a.PropDefId == id)))
                        d.FilePropDefAssignments.Add(new FilePropDefAssignment { MasterId = masterId, PropDefId = propDefId });
                return masterIds.Select(id => Latest(d, id)).ToArray();
            });
        }
    }
}
