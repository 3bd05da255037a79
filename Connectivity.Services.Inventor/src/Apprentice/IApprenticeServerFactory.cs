/*
 * Abstracts creation of an IInventorApplication so implementations can be swapped.
 */
namespace Connectivity.Services.Inventor.Apprentice
{
    public interface IApprenticeServerFactory
    {
        IInventorApplication Create();
    }
}
