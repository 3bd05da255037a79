/*
 * Builds item restriction text by passing each ExceptionRestriction to
 * ItemRestrictionUtility.GenerateRestrictionAndReason, which fills both out parameters.
 */
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Services;
using Connectivity.Explorer.Item;

namespace Connectivity.Explorer.Item.Services
{
    public class ItemRestrictionService : IRestrictionService
    {
        #region Implementation of IRestrictionService

        public void BuildRestrictionAndReason(Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction res, out string restriction, out string reason)
        {
            ItemRestrictionUtility.GenerateRestrictionAndReason(res, out restriction, out reason);
        }

        #endregion
    }
}
