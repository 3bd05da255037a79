// Stand-in for the native Inventor service wrapper's model-state helper (InventorServiceWrapper.Util.ModelState).
namespace InventorServiceWrapper.Util
{
    public static class ModelState
    {
        /// <summary>The reference key of the model state (its key in the host).</summary>
        public static string GetReferenceKeyFromModelState(global::Inventor.ModelState modelState)
        {
            return modelState.Key;
        }

        /// <summary>Opening a model state in the host: no Inventor host is installed here.</summary>
        public static void OpenFileWithInventorApp(global::Inventor.Application application, string filePath, string modelStateId)
        {
            throw new System.NotSupportedException("No Inventor host is installed on this machine.");
        }
    }
}
