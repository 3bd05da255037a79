/*
 * Names scan and upload lifecycle events, from start to completion.
 */
namespace BulkUpload
{
    public enum ActivityType
    {
        ScanStarted,
        ScanCompleted,
        UploadStarted,
        UploadStopped,
        UploadResumed,
        UploadCompleted
    }
}
