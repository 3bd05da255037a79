namespace Connectivity.Explorer.Framework
{
    /// <summary> The kinds of condition a condition builder offers comparisons for. </summary>
    public enum ConditionType
    {
        Text,
        Numeric,
        DateTime,
        Boolean,
        Property,
        DaySum,
        SelectedPropertyOwner
    }
}
