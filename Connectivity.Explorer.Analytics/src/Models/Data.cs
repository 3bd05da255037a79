/*
 * Base type for dashboard payloads that records whether real data is present; NoData is a shared
 * empty instance and ErrorInfoData carries an error text.
 */
namespace Connectivity.Explorer.Analytics.Models
{
    public class Data
    {
        public bool HasData { get; }

        protected Data(bool hasData)
        {
            HasData = hasData;
        }

        public static Data NoData = new Data(false);
    }

    public sealed class ErrorInfoData : Data
    {
        public bool IsDiagnosticMode { get; }

        public string Description { get; }

        public ErrorInfoData(bool isDiagnosticMode, string description)
            : base(true)
        {
            IsDiagnosticMode = isDiagnosticMode;
            Description = description;
        }
    }
}
