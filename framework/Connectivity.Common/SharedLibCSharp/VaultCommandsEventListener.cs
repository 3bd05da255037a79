namespace Connectivity.Common.SharedLibCSharp
{
    /// <summary> The base of the CAD add-ins' listeners to the events of their vault commands. </summary>
    public class VaultCommandsEventListener
    {
    }
}
