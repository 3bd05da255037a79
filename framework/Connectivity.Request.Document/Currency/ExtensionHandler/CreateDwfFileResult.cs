using Connectivity.Request.Common.Currency;
using DWFGenerator;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> The outcome of publishing a file: the generator's result and what held it back. </summary>
    public class CreateDwfFileResult
    {
        public DWFGeneratorResult DwfGeneratorResult { get; set; }

        public RestrictionReasonPairs Restrictions { get; } = new RestrictionReasonPairs();
    }
}
