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
    }
}
