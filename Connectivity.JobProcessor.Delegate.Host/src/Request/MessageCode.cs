/*
 * Lists message codes; CommunicationError has the fixed value 1.
 */
namespace Connectivity.JobHandlers.Services.Request
{
    public enum MessageCode
    {
        CommunicationError = 1
    }
}
