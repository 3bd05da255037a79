namespace DynamoServiceHost
{
    /// <summary>
    /// The views a DWF export takes, by RevitPublishOption.RevitViewsSelectType; the numbers match
    /// DynamoService.ViewSelection on the client side.
    /// </summary>
    public enum ViewSelection
    {
        SingleView = 0,
        AllView = 1,
        AllSheet = 2,
        AllViewAndSheet = 3
    }

    /// <summary>
    /// How sheets are published, by RevitPublishOption.DwfType: 1 gives one .dwf file per sheet,
    /// any other value .dwfx.
    /// </summary>
    public enum DWFPublishSetup
    {
        OneFilePerSheet = 1
    }
}
