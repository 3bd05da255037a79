// Stand-ins for the PDF, DXF and STEP option managers of the document client library
// (Connectivity.ClientShared.Doc.API.PDF/.DXF/.STEP): see BaseOptionsManager.
using Connectivity.ClientShared.Doc.API.BASE;

namespace Connectivity.ClientShared.Doc.API.PDF
{
    public class PdfOptionsManager : BaseOptionsManager
    {
        private static readonly PdfOptionsManager s_instance = new PdfOptionsManager();

        public static PdfOptionsManager Instance
        {
            get { return s_instance; }
        }
    }
}

namespace Connectivity.ClientShared.Doc.API.DXF
{
    public class DxfOptionsManager : BaseOptionsManager
    {
        private static readonly DxfOptionsManager s_instance = new DxfOptionsManager();

        public static DxfOptionsManager Instance
        {
            get { return s_instance; }
        }
    }
}

namespace Connectivity.ClientShared.Doc.API.STEP
{
    public class StepOptionsManager : BaseOptionsManager
    {
        private static readonly StepOptionsManager s_instance = new StepOptionsManager();

        public static StepOptionsManager Instance
        {
            get { return s_instance; }
        }
    }
}
