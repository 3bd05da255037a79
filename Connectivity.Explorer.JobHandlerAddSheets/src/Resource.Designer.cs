namespace Connectivity.Explorer.JobHandlerAddSheets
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
                    resourceMan = new global::System.Resources.ResourceManager("Connectivity.Explorer.JobHandlerAddSheets.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string errorFileVersionDoesNotExist
        {
            get { return ResourceManager.GetString("errorFileVersionDoesNotExist"); }
        }
    }
}
