namespace Connectivity.Explorer.Item.Admin
{
    /// <summary> The watermark source chosen on the DWF watermark admin page. </summary>
    public enum WatermarkSelectionType
    {
        eNone,
        eLifecycle,
        eProperty,
        eCustom
    }
}
