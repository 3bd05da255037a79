namespace Connectivity.Services.ChangeOrder
{
    /// <summary>Whether the signed-in user has a change order to review (its grids' review column).</summary>
    public enum ReviewStatusMode
    {
        Undefined = 0,
        NoReview = 1,
        ReviewRequired = 2,
    }
}
