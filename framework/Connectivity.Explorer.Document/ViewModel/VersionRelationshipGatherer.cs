using System.Collections.Generic;
using Connectivity.Explorer.DocumentPS.ViewModel;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> Gathers the relationships of the selected file versions at those versions (the revision gatherer's associations of each version). </summary>
    public partial class VersionRelationshipGatherer : RevisionRelationshipGatherer
    {
        public VersionRelationshipGatherer(List<FileVersion> selectedFiles)
            : base(selectedFiles)
        {
        }
    }
}
