// Stand-in for the DWF generator's status codes (DWFGenerator.DWFGeneratorStatusEnum): the codes its callers test.
namespace DWFGenerator
{
    public enum DWFGeneratorStatusEnum
    {
        Success,
        Failed,
        NoInstalledApplication,
        NoLayoutPresent,
        UNSUPPORTED_PART,
        FAILED_IO_CANT_READ_SOURCE,
        INTERNAL,
        SUCCESS_SO_FAR_SO_GOOD = Success
    }
}
