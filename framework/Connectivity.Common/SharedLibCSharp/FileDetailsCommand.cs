namespace Connectivity.Common.SharedLibCSharp
{
    /// <summary> The CAD add-ins' file-details command; the add-in's details panel keeps one. </summary>
    public class FileDetailsCommand
    {
    }
}
