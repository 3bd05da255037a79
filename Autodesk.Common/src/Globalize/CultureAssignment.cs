namespace Autodesk.Common.Globalize
{
    /// <summary>
    /// Where a culture setting takes its culture from.
    /// </summary>
    public enum CultureAssignment
    {
        OperatingSystem,
        Specified
    }
}
