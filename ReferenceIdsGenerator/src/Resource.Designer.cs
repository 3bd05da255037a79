// The strings of the reference-id migration (Resource.resx beside it).
namespace ReferenceIdsGenerator {
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resource() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ReferenceIdsGenerator.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string MigrateRefIdsBarLable {
            get {
                return ResourceManager.GetString("MigrateRefIdsBarLable");
            }
        }
    }
}
