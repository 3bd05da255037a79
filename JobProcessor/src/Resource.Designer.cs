namespace JobProcessor {
    /// <summary>
    ///   The job processor's strings (Resource.resx): the keys the dispatcher reads.
    /// </summary>
    internal class Resource {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JobProcessor.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string errorNoVaultFound {
            get { return ResourceManager.GetString("errorNoVaultFound"); }
        }

        internal static string LogMessage {
            get { return ResourceManager.GetString("LogMessage"); }
        }

        internal static string startLogMessage {
            get { return ResourceManager.GetString("startLogMessage"); }
        }

        internal static string endLogMessage {
            get { return ResourceManager.GetString("endLogMessage"); }
        }
    }
}
