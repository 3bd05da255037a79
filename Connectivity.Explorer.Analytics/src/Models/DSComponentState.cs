/*
 * Snapshot of a dashboard component: a UI status, its supporting data, and the local creation time
 * as text in the current culture.
 */
namespace Connectivity.Explorer.Analytics.Models
{
    public class DSComponentState
    {
        public string CreatedAt { get; }

        public UIStatus Status { get; }

        public Data SupportingData { get; }
 
        public DSComponentState(UIStatus status, Data supportingData)
        {
            CreatedAt = System.DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture);
            Status = status;
            SupportingData = supportingData;
        }
    }
}
