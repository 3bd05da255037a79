/*
 * Declares a request that can be checked with Validate and run with Execute.
 */
namespace Connectivity.JobHandlers.Services.Request
{
    public interface IServiceRequest
    {
        void Execute();

        bool Validate();
    }
}
