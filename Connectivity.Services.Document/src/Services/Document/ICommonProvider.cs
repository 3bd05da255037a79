namespace Connectivity.Services.Document
{
    /// <summary>
    /// A file provider (the application that owns a kind of design file) as the add and check-in
    /// commands offer it.
    /// </summary>
    public interface ICommonProvider
    {
        string Name { get; }
    }
}
