/*
 * Maps the request layer's publish format onto the generator's own enum, one case for each format
 * that has a counterpart named there.
 */
using Connectivity.Request.Document.Currency.ExtensionHandler;

namespace Connectivity.Request.Document.Shared.PublishHelper
{
    /// <summary> The generator's format for a publish format. </summary>
    public static class PublishFormatTypeExtensions
    {
        public static DWFGenerator.PublishFormatType ConvertToDWFGeneratorFormatType(this PublishFormatType formatType)
        {
            switch (formatType)
            {
                case PublishFormatType.Pdf:
                    return DWFGenerator.PublishFormatType.PDF;
                case PublishFormatType.Dxf:
                    return DWFGenerator.PublishFormatType.DXF;
                case PublishFormatType.Step:
                    return DWFGenerator.PublishFormatType.STEP;
                case PublishFormatType.JPG:
                    return DWFGenerator.PublishFormatType.JPG;
                case PublishFormatType.DesignVisualizationWhipEnabled:
                    return DWFGenerator.PublishFormatType.DesignVisualizationWhipEnabled;
                case PublishFormatType.DesignVisualizationIfc:
                    return DWFGenerator.PublishFormatType.DesignVisualizationIfc;
                // Any value not matched above falls back to the generator's DWF format rather than
                // throwing. For example, an undefined cast such as (PublishFormatType)99 yields
                // DWF.
                default:
                    return DWFGenerator.PublishFormatType.DWF;
            }
        }
    }
}
