/*
 * Holds one Inventor referenced-file descriptor, given at construction and exposed read-only, so
 * descriptors can be carried in typed lists.
 */
using Inventor;
namespace Connectivity.Services.BOM.Applications.Inventor
{
    public class ReferencedFileDescriptorWrapper
    {

        public ReferencedFileDescriptor ReferencedFileDescriptor { get; }

        public ReferencedFileDescriptorWrapper(ReferencedFileDescriptor referencedFileDescriptor)
        {
            this.ReferencedFileDescriptor = referencedFileDescriptor;
        }

    }
}
