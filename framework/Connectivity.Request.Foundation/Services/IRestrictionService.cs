using Autodesk.DataManagement.Client.Framework.Currency;

namespace Connectivity.Request.Foundation.Services
{
    /// <summary>
    /// Words a restriction the server gave for an entity of one kind: what is restricted and why,
    /// as the restriction dialogs list them. The plug-in of the entity kind registers it.
    /// </summary>
    public interface IRestrictionService
    {
        void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason);
    }
}
