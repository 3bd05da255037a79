namespace Connectivity.Services.Job
{
    public partial class Job
    {
        /// <summary>
        /// The kind of object a job works on, which the document features' job queue view names
        /// (033, ViewJobQueueCommand); no member of it is read there yet.
        /// </summary>
        public enum ObjectType
        {
        }
    }
}
