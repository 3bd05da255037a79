// Stand-in for the DWF generator's message helper (DWFGenerator.Util): a plain text for each status.
namespace DWFGenerator
{
    public static class Util
    {
        public static string GetPublishFailureMessage(DWFGeneratorStatusEnum status)
        {
            switch (status)
            {
                case DWFGeneratorStatusEnum.NoInstalledApplication:
                    return "No application that can publish this file is installed.";
                case DWFGeneratorStatusEnum.NoLayoutPresent:
                    return "The file has no layout to publish.";
                case DWFGeneratorStatusEnum.UNSUPPORTED_PART:
                    return "The part can't be published in this format.";
                case DWFGeneratorStatusEnum.FAILED_IO_CANT_READ_SOURCE:
                    return "The source file can't be read.";
                default:
                    return "Publishing failed (" + status + ").";
            }
        }
    }
}
