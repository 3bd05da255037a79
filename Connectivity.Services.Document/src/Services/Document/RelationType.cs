namespace Connectivity.Services.Document
{
    /// <summary>How one file refers to another.</summary>
    public enum RelationType
    {
        Dependency = 0,
        Attachment = 1,
    }
}
