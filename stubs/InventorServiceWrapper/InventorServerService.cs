// Stand-in for the native Inventor server wrapper (InventorServiceWrapper.InventorServerService):
// no Inventor host runs on this machine, so its application object can't be had.
using System;

namespace InventorServiceWrapper
{
    public class InventorServerService
    {
        public InventorServerService(bool visible)
        {
        }

        public object GetInventorObject()
        {
            throw new NotSupportedException("No Inventor host is installed on this machine.");
        }

        public void Release()
        {
        }
    }
}
