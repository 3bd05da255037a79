namespace Connectivity.Common.SharedLibCSharp
{
    /// <summary> The CAD add-ins' copy-design command; the add-in keeps one for the process. </summary>
    public class CopyDesignCommand
    {
    }
}
