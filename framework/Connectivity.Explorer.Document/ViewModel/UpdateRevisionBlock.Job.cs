using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> The update-revision-block job's form of the model: one file version, the comment of its check-in, and the refresh run in place. </summary>
    public partial class UpdateRevisionBlock
    {
        public UpdateRevisionBlock(FileVersion fileVersion, bool checkIn)
            : this(new List<FileVersion> { fileVersion }, checkIn)
        {
        }

        public string CheckInComment { get; set; }

        public void RefreshRevisionBlock()
        {
            new UpdateRevisionBlockBG(this).RefreshRevisionBlock();
        }
    }
}
