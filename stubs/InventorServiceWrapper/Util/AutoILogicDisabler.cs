// Stand-in for the native Inventor service wrapper's rule guard (InventorServiceWrapper.Util.AutoILogicDisabler):
// while it lives, the host's automatic rules do not run. The stand-in host (stubs/Inventor) runs no
// rules, so there is nothing to switch off or back on.
using System;

namespace InventorServiceWrapper.Util
{
    public sealed class AutoILogicDisabler : IDisposable
    {
        public AutoILogicDisabler(global::Inventor.Application application)
        {
        }

        public void Dispose()
        {
        }
    }
}
