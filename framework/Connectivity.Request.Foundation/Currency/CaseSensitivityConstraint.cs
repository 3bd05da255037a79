namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> The values a case-sensitivity property constraint takes (PropertyConstraintType.CaseSensitivity). </summary>
    public class CaseSensitivityConstraint
    {
        public enum CaseSensitivity
        {
            UPPER,
            LOWER,
            SENTENCE,
            NAME,
        }
    }
}
