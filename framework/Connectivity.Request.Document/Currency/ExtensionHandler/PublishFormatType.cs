namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// The output format a publish asks for. The upper- and mixed-case names are those the handler
    /// generations use for the same format.
    /// </summary>
    public enum PublishFormatType
    {
        Dwf,
        DWF = Dwf,
        Pdf,
        PDF = Pdf,
        Dxf,
        Step,
        JPG,
        DesignVisualizationWhipEnabled,
        DesignVisualizationIfc
    }
}
