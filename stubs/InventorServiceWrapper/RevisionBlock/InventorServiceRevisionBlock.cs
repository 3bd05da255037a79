// Stand-in for the native Inventor service wrapper's revision-block update (IInventorService.UpdateRevisionBlock):
// the table is written by the Inventor host, which does not run here.
using System;
using InventorServiceWrapper.RevisionBlock;

namespace InventorServiceWrapper
{
    public static class InventorServiceRevisionBlock
    {
        /// <summary>Writes the drawing's revision table through the Inventor host.</summary>
        public static BlockStatus UpdateRevisionBlock(this IInventorService service, string drawingPath, IUpdateRevisionBlockParameterProvider provider)
        {
            throw new NotSupportedException("No Inventor host is installed on this machine.");
        }
    }
}
