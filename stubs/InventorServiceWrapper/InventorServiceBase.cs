// Stand-in for the native Inventor service wrapper's settings (InventorServiceWrapper.InventorServiceBase):
// whether documents must be opened in the full host rather than the Apprentice server.
namespace InventorServiceWrapper
{
    public static class InventorServiceBase
    {
        public static class InventorServiceConfig
        {
            /// <summary>Open documents in the full host only (a process-wide setting).</summary>
            public static bool AlwaysUseInventorApp { get; set; }
        }
    }
}
