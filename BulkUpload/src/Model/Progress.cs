namespace BulkUpload.Model
{
    /// <summary>
    /// Delegate that is called to abort progress because of an exception.
    /// </summary>
    public delegate void AbortProgressForExceptionHandler(System.Exception e);
}
