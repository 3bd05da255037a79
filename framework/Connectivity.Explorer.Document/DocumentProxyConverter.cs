using DWFMerger;

namespace Connectivity.Explorer.Document
{
    /// <summary> Turns the server's objects into those of the DWF views. </summary>
    public static class DocumentProxyConverter
    {
        /// <summary> The watermark parameters that draw the watermark's text. </summary>
        public static WMParameters ConvertWatermark(Autodesk.Connectivity.WebServices.Wmark watermark)
        {
            return new WMParameters { m_waterMarkText = watermark.Text ?? string.Empty };
        }
    }
}
