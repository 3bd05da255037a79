// Stand-in for the document server's lookup of file versions by id that tolerates missing ids
// (Autodesk.Connectivity.WebServices.DocumentService.FindFilesByIds): a version that is not held comes
// back as a file with id -1 at its place.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        public File[] FindFilesByIds(long[] fileIds)
        {
            return Read((d, u) => fileIds.Select(id => d.Files.FirstOrDefault(f => f.Id == id) ?? new File { Id = -1 }).ToArray());
        }
    }
}
