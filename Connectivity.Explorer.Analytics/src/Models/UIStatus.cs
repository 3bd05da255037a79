/*
 * Dashboard states; numbering starts at 1, so Healthy is 5.
 */
namespace Connectivity.Explorer.Analytics.Models
{
    public enum UIStatus
    {
        Error = 1,
        ServerNotSupport,
        Disabled,
        NoConfiguredFolder,
        Healthy
    }
}
