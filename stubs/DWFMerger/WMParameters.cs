// Stand-in for the DWF merger's watermark parameters (DWFMerger.WMParameters, native glue in
// 077): the text of the watermark that a DWF view of a file is drawn with.
namespace DWFMerger
{
    public partial class WMParameters
    {
        public string m_waterMarkText;
    }
}
