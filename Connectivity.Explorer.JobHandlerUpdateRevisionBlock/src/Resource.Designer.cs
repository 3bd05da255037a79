namespace Connectivity.Explorer.JobHandlerUpdateRevisionBlock
{
    /// <summary>The handler's strings (Resource.resx): the keys it reads.</summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Connectivity.Explorer.JobHandlerUpdateRevisionBlock.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string errorFileVersionDoesNotExist
        {
            get { return ResourceManager.GetString("errorFileVersionDoesNotExist"); }
        }

        internal static string errorTipVersionRequired
        {
            get { return ResourceManager.GetString("errorTipVersionRequired"); }
        }

        internal static string IDS_UPDATERT_COMMENT_CHECKINBYJOBSERVER
        {
            get { return ResourceManager.GetString("IDS_UPDATERT_COMMENT_CHECKINBYJOBSERVER"); }
        }
    }
}
